using pribeRel.Business.Contract.Component;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Swaps the device's credential for the renewed one as one unit of work: the changes asked for
    /// (<see cref="ReplaceIdentifiers"/>, <see cref="DeleteLocalCredential"/>) are made on <see cref="Commit"/>,
    /// and a committed transaction is marked in secure storage so that it is not begun again.
    /// </summary>
    public class CredentialReplacer : ICredentialReplacer
    {
        private readonly ICredentialQualifierRepository _credentialQualifierRepository;
        private readonly ICryptoComponent _cryptoComponent;
        private readonly IStorage _secureStorage;

        private string _credentialQualifier;
        private string _credentialId;
        private string _correlationId;
        private bool _deleteLocalCredential;

        public TransactionStatus TransactionStatus { get; private set; } = TransactionStatus.NotStarted;

        public CredentialReplacer(
            ICredentialQualifierRepository credentialQualifierRepository,
            ICryptoComponent cryptoComponent,
            IStorage secureStorage)
        {
            _credentialQualifierRepository = credentialQualifierRepository;
            _cryptoComponent = cryptoComponent;
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// Begins replacing the current credential; false while another transaction is under way,
        /// or when this one has been committed already (then the status is Completed).
        /// </summary>
        public bool BeginTransaction(string transactionId)
        {
            // Only a running transaction blocks a new one; Completed and NotStarted both allow it.
            if (TransactionStatus == TransactionStatus.Started)
            {
                return false;
            }

            if (_secureStorage.HasKey(GetCompletedKey(transactionId)))
            {
                TransactionStatus = TransactionStatus.Completed;
                return false;
            }

            // The qualifier and credential id current at this point are kept; commit deletes this
            // credential and rollback restores this id.
            _credentialQualifier = _credentialQualifierRepository.GetCredentialQualifier();
            _credentialId = _secureStorage.HasKey(StorageKey.CredentialId.ToString()) ? _secureStorage.GetValue(StorageKey.CredentialId.ToString()) : null;
            _correlationId = null;
            _deleteLocalCredential = false;
            TransactionStatus = TransactionStatus.Started;
            return true;
        }

        /// <summary>
        /// The credential that was current when the transaction began is deleted from the keystore on commit.
        /// </summary>
        public void DeleteLocalCredential()
        {
            _deleteLocalCredential = true;
        }

        /// <summary>
        /// The renewal credential of the correlation id becomes the current credential on commit.
        /// </summary>
        public void ReplaceIdentifiers(string correlationId)
        {
            _correlationId = correlationId;
        }

        public void Commit(string transactionId)
        {
            if (_correlationId != null)
            {
                // The renewal qualifier is read, made current and deleted as one repository
                // command.
                _credentialQualifierRepository.ExecuteCommand(() =>
                {
                    var renewalCredentialQualifier = _credentialQualifierRepository.GetRenewalCredentialQualifier(_correlationId);
                    _credentialQualifierRepository.SetCredentialQualifier(renewalCredentialQualifier);
                    _credentialQualifierRepository.DeleteRenewalQualifier(_correlationId);
                });
            }

            if (_deleteLocalCredential)
            {
                // Deletes the qualifier captured at begin, the old credential, even when it was
                // just replaced above.
                _cryptoComponent.DeleteCredential(_credentialQualifier);
            }

            // Written last, so if a step before it throws, the transaction is not marked done and
            // can be begun again.
            _secureStorage.SetValue(GetCompletedKey(transactionId), transactionId);
            TransactionStatus = TransactionStatus.Completed;
        }

        /// <summary>
        /// Drops the changes asked for and puts back the credential id of the current credential.
        /// </summary>
        public void Rollback(string transactionId)
        {
            // The id is written back only if one existed when the transaction began; the qualifier
            // repository is not touched.
            if (_credentialId != null)
            {
                _secureStorage.SetValue(StorageKey.CredentialId.ToString(), _credentialId);
            }

            _correlationId = null;
            _deleteLocalCredential = false;
            // NotStarted, so the same transaction id can be begun again.
            TransactionStatus = TransactionStatus.NotStarted;
        }

        private static string GetCompletedKey(string transactionId)
            => $"{StorageKey.TRANSACTION_COMPLETE}{transactionId}";
    }
}
