/*
 * Result holding a version string that must be non-empty.
 */
using System;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class LoadResult
    {
        public string Version { get; }

        public LoadResult(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                // The exception's message is the text "version".
                throw new ArgumentException(nameof(version));
            }

            Version = version;
        }
    }
}
