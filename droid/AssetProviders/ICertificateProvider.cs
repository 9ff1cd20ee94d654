/*
 * Declares one member returning the integer resource IDs an implementation supplies.
 */
using System.Collections.Generic;

namespace pribeRel.Droid.AssetProviders
{
    public interface ICertificateProvider
    {
        IEnumerable<int> GetResourceIDs();
    }
}
