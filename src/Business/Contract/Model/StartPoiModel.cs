/*
 * Holds the accepted version string. The constructor throws ArgumentNullException for both null
 * and empty input, but a whitespace-only string is accepted.
 */
using System;
using System.Security.Cryptography;

namespace pribeRel.Business.Contract.Model
{
    public class StartPoiModel
    {
        public string AcceptedVersion { get; }

        public StartPoiModel(string acceptedVersion)
        {
            if (string.IsNullOrEmpty(acceptedVersion))
            {
                throw new ArgumentNullException(nameof(acceptedVersion));
            }
            AcceptedVersion = acceptedVersion;
        }
    }
}
