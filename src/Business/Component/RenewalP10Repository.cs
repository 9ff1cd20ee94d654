using pribeRel.Services.Storage.Contract;
using pribeRel.Business.Contract.Component;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Secure storage related methods used for Renewal.
    /// </summary>
    public class RenewalP10Repository : IRenewalP10Repository
    {
        /// <summary>
        /// Every entry is keyed as StorageKey.RenewalP10 followed directly by the correlation ID.
        /// All four methods must build the key the same way, or they will address different
        /// entries.
        /// </summary>
        private readonly IStorage _secureStorage;

        public RenewalP10Repository(IStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// This method checks if we have a P10 in secure storage for a specific correlation ID.
        /// </summary>
        /// <returns></returns>
        public bool HasRenewalP10(string correlationId)
        {
            return _secureStorage.HasKey($"{ StorageKey.RenewalP10}{ correlationId}");
        }

        /// <summary>
        /// This method gets P10 from secure storage for a specific correlation ID.
        /// </summary>
        /// <returns></returns>
        public string GetRenewalP10(string correlationId)
        {
            return _secureStorage.GetValue($"{ StorageKey.RenewalP10}{ correlationId}");
        }

        /// <summary>
        /// This method sets P10 in secure storage for a specific correlation ID.
        /// </summary>
        public void SetRenewalP10(string correlationId, string p10)
        {
             _secureStorage.SetValue($"{ StorageKey.RenewalP10}{ correlationId}", p10);
        }

        /// <summary>
        /// This method deletes P10 in secure storage for a specific correlation ID.
        /// </summary>
        public void DeleteRenewalP10(string correlationId)
        {
            // Checked first so that deleting a P10 that was never stored does nothing, regardless
            // of how DeleteKey handles a missing key.
            if (HasRenewalP10(correlationId))
                _secureStorage.DeleteKey($"{ StorageKey.RenewalP10}{ correlationId}");
        }
    }
}
