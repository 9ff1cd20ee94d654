/*
 * Supplies two fixed raw resource IDs to ICertificateProvider callers, building a fresh array on
 * every call.
 */
using System.Collections.Generic;

namespace pribeRel.Droid.AssetProviders
{
    public class IProovProdCertificateProvider : ICertificateProvider
    {
        public IEnumerable<int> GetResourceIDs()
        {
            return new[]
            {
                Resource.Raw.C761EA1D,
                Resource.Raw.amazonRootCA1
            };
        }
    }
}
