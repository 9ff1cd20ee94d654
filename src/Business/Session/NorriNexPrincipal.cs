using System;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Session
{
    /// <summary>
    /// The person who logged in on this device, as secure storage knows them at log-in:
    /// the identity id the server gave, and the details captured at registration.
    /// </summary>
    public class NorriNexPrincipal : INorriNexPrincipal
    {
        /// <summary>
        /// True only for a non-blank identity id. A missing storage key reads as null, which gives
        /// false.
        /// </summary>
        public bool HasSystemIdentity => !string.IsNullOrWhiteSpace(PribeRelentity.IdentityId);

        public IdentityProofingLevel IPLevel { get; }

        public PribeRelentity PribeRelentity { get; }

        public NorriNexPrincipal(IStorage secureStorage, IdentityProofingLevel ipLevel)
        {
            IPLevel = ipLevel;

            // A missing or unparsable date is not an error; it leaves dateOfBirth at
            // DateTime.MinValue.
            DateTime.TryParse(GetValue(secureStorage, StorageKey.CeremonyDateOfBirth), out var dateOfBirth);

            PribeRelentity = new PribeRelentity(
                GetValue(secureStorage, StorageKey.IdentityId),
                GetValue(secureStorage, StorageKey.CeremonyFirstName),
                GetValue(secureStorage, StorageKey.CeremonyLastName),
                GetValue(secureStorage, StorageKey.CeremonyEmail),
                dateOfBirth);
        }

        /// <summary>
        /// Missing keys give null rather than throwing, so any of the details may be null.
        /// </summary>
        private static string GetValue(IStorage storage, StorageKey key)
            => storage.HasKey(key.ToString()) ? storage.GetValue(key.ToString()) : null;
    }
}
