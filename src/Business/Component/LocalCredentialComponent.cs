/*
 * Manages the device's local credential. It registers a key-pair credential with the server, sets
 * the local password and biometric preference, renews the credential when the server asks, and
 * wipes stored state. Registration builds a PKCS#10 request through the crypto component, sends it
 * through the credential component, stores the returned certificate and keeps the credential
 * token. Renewal spans two server events: the first sends a request for a new key, and the second
 * installs the new certificate inside a credential-replacer transaction before swapping it in.
 * Password checks go to the password manager; logins and logout go to the session manager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EnsureThat;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    public class LocalCredentialComponent : ILocalCredentialComponent
    {
        private readonly ICredentialComponent _credentialComponent;
        private readonly ICryptoComponent _cryptoComponent;
        protected readonly ITokenStorageComponent TokenStorageComponent;
        private readonly IStorage _secureStorage;
        private readonly IStorage _legacySecureStorage;
        private readonly IStorage _fileStorage;
        private readonly IStorage _memoryStorage;
        private readonly IApplication _application;
        private readonly IEventService _eventService;
        private readonly ISessionManager _sessionManager;
        private readonly IPasswordManager _passwordManager;
        private readonly ILogger _logger;
        private readonly IDevice _device;
        private readonly ICredentialQualifierFactory _credentialQualifierFactory;
        private readonly IRenewalP10Repository _renewalP10Repository;
        private readonly ICredentialReplacer _credentialReplacer;

        /// <summary>
        /// A missing key reads as true, so after a wipe FirstRun reads true until something sets
        /// it. The value lives in file storage, not secure storage.
        /// </summary>
        public bool FirstRun
        {
            get
            {
                if (_fileStorage.HasKey(StorageKey.FirstRun.ToString()))
                {
                    var firstRunValue = _fileStorage.GetValue(StorageKey.FirstRun.ToString());
                    return bool.Parse(firstRunValue);
                }
                else
                {
                    return true;
                }
            }

            set
            {
                _fileStorage.SetValue(StorageKey.FirstRun.ToString(), value.ToString());
            }
        }

        /// <summary>
        /// Has three states: null when no key is stored. Setting null deletes the key instead of
        /// storing a value.
        /// </summary>
        public bool? BiometricsPreference
        {
            get
            {
                if (_secureStorage.HasKey(StorageKey.BiometricsPreference.ToString()))
                    return bool.Parse(_secureStorage.GetValue(StorageKey.BiometricsPreference.ToString()));
                else
                    return null;
            }

            set
            {
                if (value.HasValue)
                    _secureStorage.SetValue(StorageKey.BiometricsPreference.ToString(), value.Value.ToString());
                else if(_secureStorage.HasKey(StorageKey.BiometricsPreference.ToString()))
                    _secureStorage.DeleteKey(StorageKey.BiometricsPreference.ToString());
            }
        }


        public LocalCredentialComponent(
            IApplication application, 
            ICredentialComponent credentialComponent,
            ICryptoComponent cryptoComponent,
            ITokenStorageComponent tokenStorageComponent,
            IStorage secureStorage,
            IStorage legacySecureStorage,
            IStorage fileStorage,
            IStorage memoryStorage,
            IEventService eventService,
            ISessionManager sessionManager,
            IPasswordManager passwordManager,
            ILogger logger,
            IDevice device,
            ICredentialQualifierFactory credentialQualifierFactory,
            IRenewalP10Repository renewalP10Repository,
            ICredentialReplacer credentialReplacer
            )
        {
            _application = application;
            _credentialComponent = credentialComponent;
            _cryptoComponent = cryptoComponent;
            TokenStorageComponent = tokenStorageComponent;
            _secureStorage = secureStorage;
            _legacySecureStorage = legacySecureStorage;
            _fileStorage = fileStorage;
            _memoryStorage = memoryStorage;
            _eventService = eventService;
            _sessionManager = sessionManager;
            _passwordManager = passwordManager;
            _logger = logger;
            _device = device;
            _credentialQualifierFactory = credentialQualifierFactory;
            _renewalP10Repository = renewalP10Repository;
            _credentialReplacer = credentialReplacer;
        }
        
        /// <summary>
        /// Wipes all four storages, the crypto material and the tokens, then resets the session.
        /// Afterwards BiometricsPreference reads null and FirstRun reads true.
        /// </summary>
        public void Clear()
        {
            _secureStorage.Clear();
            _legacySecureStorage.Clear();
            _fileStorage.Clear();
            _memoryStorage.Clear();
            _cryptoComponent.Clear();
            TokenStorageComponent.Clear();
            _sessionManager.Reset();
        }

        /// <summary>
        /// The device address and recovery code are read before Clear because Clear erases them.
        /// Only non-blank values are written back, and FirstRun is set false because the wipe made
        /// it read true.
        /// </summary>
        public void ClearExceptDeviceAddress()
        {
            var deviceAddress = _device.DeviceAddress;
            var recoveryCode = string.Empty;

            if (_secureStorage.HasKey(StorageKey.RecoveryCode.ToString()))
            {
                recoveryCode = _secureStorage.GetValue(StorageKey.RecoveryCode.ToString());
            }

            Clear();

            if (!string.IsNullOrWhiteSpace(deviceAddress))
            {
                _device.DeviceAddress = deviceAddress;
            }

            if(!string.IsNullOrWhiteSpace(recoveryCode))
            {
                _secureStorage.SetValue(StorageKey.RecoveryCode.ToString(), recoveryCode);
            }

            FirstRun = false;
        }

        /// <summary>
        /// Counts as registered only when both a password and a credential id are stored.
        /// </summary>
        public bool IsRegistered()
        {
            bool passwordSet = _passwordManager.HasPasswordSet();
            bool hasCredentialId = _secureStorage.HasKey(StorageKey.CredentialId.ToString());

            return passwordSet && hasCredentialId;
        }

        public async Task<bool> RegisterCredentialAsync(string assuranceToken)
        {
            // The public entry validates the token and allows five retries, so up to six attempts
            // in all.
            Ensure.That(assuranceToken, nameof(assuranceToken)).IsNotNullOrWhiteSpace();

            return await RegisterCredentialAsync(assuranceToken, 5);
        }

        async private Task<bool> RegisterCredentialAsync(string assuranceToken, int retryCount)
        {
            _logger.Info($"CS - {retryCount} retries left.");
            // Set on every attempt, because an earlier attempt that got a successful response
            // removed it before its credential check failed.
            TokenStorageComponent.Set(BusinessTokenType.AssuranceToken, assuranceToken);
            var credentialQualifier = _credentialQualifierFactory.GetCredentialQualifier();
            // Each attempt builds a new request and asks the server for a new credential.
            var createStoreResponse = _cryptoComponent.CreateRequest(credentialQualifier);
            var credentialResponse = await _credentialComponent.CreateCredentialAsync(createStoreResponse.P10base64);
            if (credentialResponse.Successful)
            {                
                var credentialId = TokenStorageComponent.GetTokenClaim(credentialResponse.Response.CredentialToken, "urn:priberel.gov.au:credentialId");
                // A missing credentialId claim throws instead of returning false.
                if (string.IsNullOrWhiteSpace(credentialId)) throw new BusinessException(BusinessExceptionCode.CredentialResponseInvalidCredentialId);

                TokenStorageComponent.Remove(BusinessTokenType.AssuranceToken);
                _cryptoComponent.InsertPublicCertificate(credentialId, credentialResponse.Response.P7, credentialQualifier);

                // Reading the credential back checks that the inserted certificate pairs with a
                // usable key.
                try
                {
                    _cryptoComponent.GetCredential(credentialQualifier);
                }
                catch (CryptoException exception)
                {
                    // Only code CRT000001 triggers a retry. At retryCount 0 it throws
                    // UnableToRegisterCredential; otherwise it recurses with one fewer. A
                    // CryptoException with any other code is caught, and execution goes on to
                    // store the token and return true. Exceptions of other types propagate.
                    if (exception.Code == CryptoExceptionCode.CRT000001.ToString())
                    {
                        if (retryCount == 0)
                        {
                            throw new BusinessException(BusinessExceptionCode.UnableToRegisterCredential, exception);
                        }
                        return await RegisterCredentialAsync(assuranceToken, retryCount - 1);
                    }
                }

                TokenStorageComponent.Set(BusinessTokenType.CredentialToken, credentialResponse.Response.CredentialToken);

                return true;
            }
            // An unsuccessful server response returns false without retrying and leaves the
            // assurance token stored.
            return false;
        }

        /// <summary>
        /// ProcessId, Email and the biometric preference are written before SetUserPassword, which
        /// throws if a password exists. In that case those writes stay, but the identity proofing
        /// level is not set.
        /// </summary>
        public void RegisterUser(string email, string password, bool useBiometrics)
        {
            _secureStorage.SetValue(StorageKey.ProcessId.ToString(), _application.CurrentSession.SessionProcess.ProcessId);
            _secureStorage.SetValue(StorageKey.Email.ToString(), email);

            BiometricsPreference = useBiometrics;
            
            _passwordManager.SetUserPassword(password);

            //Password workstream requires setting IP Level to IP2. Biometrics/Recovery Code IP3
            _secureStorage.SetValue(StorageKey.ProcessIdentityProofingLevel.ToString(), IdentityProofingLevel.P2.ToString());
        }

        /// <summary>
        /// Same as RegisterUser, except the stored email is left unchanged.
        /// </summary>
        public void CompleteLocalCredential(string password, bool useBiometrics)
        {
            _secureStorage.SetValue(StorageKey.ProcessId.ToString(), _application.CurrentSession.SessionProcess.ProcessId);

            BiometricsPreference = useBiometrics;

            _passwordManager.SetUserPassword(password);

            //Password workstream requires setting IP Level to IP2. Biometrics/Recovery Code IP3
            _secureStorage.SetValue(StorageKey.ProcessIdentityProofingLevel.ToString(), IdentityProofingLevel.P2.ToString());
        }

        /// <summary>
        /// The server asks for the credential to be renewed: a PKCS#10 for a new key (kept under the renewal
        /// qualifier of the event's correlation id, and kept until the renewal completes) goes to the link of the issue statement.
        /// </summary>
        public async Task<bool> StartCredentialRenewalAsync(RenewalRequiredEvent inboundEvent)
        {
            var issueStatement = await _credentialComponent.GetIssueStatement(inboundEvent.IssueStatementLink);
            if (!issueStatement.Successful)
            {
                return false;
            }

            var correlationId = inboundEvent.CorrelationId;
            // A repeated event with the same correlation id reuses the stored request, so a retry
            // resends the same key's request instead of creating another key.
            if (!_renewalP10Repository.HasRenewalP10(correlationId))
            {
                var renewalCredentialQualifier = _credentialQualifierFactory.GetRenewalCredentialQualifier(correlationId);
                _renewalP10Repository.SetRenewalP10(correlationId, _cryptoComponent.CreateRequest(renewalCredentialQualifier).P10base64);
            }

            var renewalResponse = await _credentialComponent.CreateRenewalCredentialAsync(_renewalP10Repository.GetRenewalP10(correlationId), correlationId,
                issueStatement.Response.CreateCredentialRenewalLink);
            // True means only that the server accepted the request. Completion arrives later with
            // a CredentialBoundEvent.
            return !renewalResponse.HasError;
        }

        /// <summary>
        /// The server bound the renewed credential to the device: its certificate is stored with the renewal key,
        /// it replaces the current credential (whose key is deleted), its credential token is kept,
        /// and the old credential is deleted on the server.
        /// </summary>
        public async Task<bool> CompleteCredentialRenewalAsync(CredentialBoundEvent inboundEventModel)
        {
            var correlationId = inboundEventModel.CorrelationId;
            // When a transaction for this correlation id cannot begin, nothing is done. The result
            // is true only if that transaction's status is Completed.
            if (!_credentialReplacer.BeginTransaction(correlationId))
            {
                return _credentialReplacer.TransactionStatus == TransactionStatus.Completed;
            }

            CredentialIssueStatementResponseModel issueStatement;
            try
            {
                var issueStatementResponse = await _credentialComponent.GetIssueStatement(inboundEventModel.NewCredentialIssueStatementLink);
                if (!issueStatementResponse.Successful)
                {
                    // A failed issue statement rolls back and returns false. Any exception inside
                    // the try also rolls back and is rethrown.
                    _credentialReplacer.Rollback(correlationId);
                    return false;
                }

                issueStatement = issueStatementResponse.Response;
                var credentialId = TokenStorageComponent.GetTokenClaim(issueStatement.CredentialToken, "urn:priberel.gov.au:credentialId");
                if (string.IsNullOrWhiteSpace(credentialId)) throw new BusinessException(BusinessExceptionCode.CredentialResponseInvalidCredentialId);

                var renewalCredentialQualifier = _credentialQualifierFactory.GetRenewalCredentialQualifier(correlationId);
                _cryptoComponent.InsertPublicCertificate(credentialId, issueStatement.P7, renewalCredentialQualifier);
                // Reading the credential before any replacement means a bad certificate throws and
                // rolls back while the current credential is still in place.
                _cryptoComponent.GetCredential(renewalCredentialQualifier);

                // Order matters here: identifiers move to the new credential, the old local
                // credential is deleted, and only then is the transaction committed.
                _credentialReplacer.ReplaceIdentifiers(correlationId);
                _credentialReplacer.DeleteLocalCredential();
                _credentialReplacer.Commit(correlationId);
            }
            catch (Exception)
            {
                _credentialReplacer.Rollback(correlationId);
                throw;
            }

            // Storing the token and deleting the old credential on the server run after the
            // commit, outside the try, so their failures do not roll back the swap.
            TokenStorageComponent.Set(BusinessTokenType.CredentialToken, issueStatement.CredentialToken);

            if (issueStatement.HasDeleteCredentialLink)
            {
                await _credentialComponent.DeleteCredentialAsync(issueStatement.DeleteCredentialLink);
            }

            return true;
        }

        public bool ChangePassword(string currentPassword, string newPassword)
        {
            // Only Matched is returned. A wrong password still counts toward lockout, and the
            // lockout details are dropped.
            return _passwordManager.ChangePassword(currentPassword, newPassword).Matched;
        }

        public LoginResult GetPasswordStatus()
        {
            // Throws BusinessException when no password is set, because the password manager does.
            var verifyResult = _passwordManager.GetPasswordStatus();
            return new LoginResult(verifyResult.RemainingAttempts, verifyResult.LockedDelay);
        }

        public bool ShowBiometricChallenge()
        {
            // A null preference counts as false. Otherwise any one of the four biometric
            // capabilities is enough.
            return BiometricsPreference.GetValueOrDefault() && _application.Device.Capabilities.Any(e=>e.Equals(DeviceCapability.TouchID) || e.Equals(DeviceCapability.Fingerprint) || e.Equals(DeviceCapability.FaceID) || e.Equals(DeviceCapability.FaceUnlock));
        }
        
        public void UpdateIdentity(string firstName, string lastName, string dateOfBirth)
        {
            // Only the first name falls back to empty on null. The last name and date of birth are
            // stored as given.
            _secureStorage.SetValue(StorageKey.FirstName.ToString(), firstName ?? string.Empty);
            _secureStorage.SetValue(StorageKey.LastName.ToString(), lastName);
            _secureStorage.SetValue(StorageKey.Dob.ToString(), dateOfBirth);
        }
        
        public async Task<LoginResult> LoginUsingPasswordAsync(string password)
        {
            return await _sessionManager.LoginUsingPasswordAsync(password);
        }

        public async Task<LoginResult> LoginUsingBiometricAsync()
        {
            return await _sessionManager.LoginUsingBiometricAsync();
        }

        public async Task<LoginResult> LoginUsingKeystoreAsync()
        {
            return await _sessionManager.LoginUsingKeystoreAsync();
        }

        public void Logout()
        {
            _sessionManager.Logout(LogoutReason.RequestedByUser);
        }

        public void UpdateEmail(string emailAddress)
        {
            // Unlike UpdateIdentity, this rejects a null or blank value before anything is stored.
            Ensure.That(emailAddress).IsNotNullOrWhiteSpace();
            _secureStorage.SetValue(StorageKey.Email.ToString(), emailAddress);
        }
    }
}
