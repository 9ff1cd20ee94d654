/*
 * Implements ILocalCredentialComponent by forwarding almost every member to a concrete
 * LocalCredentialComponent, and adds setup methods that seed storage and session state directly.
 * The first Setup writes the account credential and any non-blank identity, device address and p10
 * values to secure storage. It then sets the session process id, completes the local credential
 * through the wrapped component, registers and updates the identity, and clears FirstRun. The
 * second Setup stores p12 data under keys suffixed with the credential qualifier.
 * SetupEarlierVersion writes the application version to file storage and the access2014 values to
 * secure storage.
 */
namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    using System.Threading.Tasks;
    using pribeRel.Business.Component;
    using pribeRel.Business.Contract.Common.Application;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Contract.Model;
    using pribeRel.Services.Storage.Contract;

    public class MockLocalCredentialComponent : ILocalCredentialComponent
    {
        private readonly IApplication _application;
        private readonly IStorage _secureStorage;
        private readonly IStorage _fileStorage;
        private readonly ILocalCredentialComponent _localCredentialComponent;
        private readonly IIdentityComponent _identityComponent;

        /// <summary>
        /// The two IStorage parameters differ only by name; which implementation each receives is
        /// decided by the container's named registrations.
        /// </summary>
        public MockLocalCredentialComponent(
            IApplication application, 
            IStorage secureStorage,
            IStorage fileStorage,
            LocalCredentialComponent localCredentialComponent, 
            IIdentityComponent identityComponent
        ){
            _application = application;
            _secureStorage = secureStorage;
            _fileStorage = fileStorage;
            _identityComponent = identityComponent;
            _localCredentialComponent = localCredentialComponent;
        }

        /// <summary>
        /// Both properties read and write the wrapped component's values, so the FirstRun change
        /// made in Setup is visible through either object.
        /// </summary>
        public bool FirstRun { get => _localCredentialComponent.FirstRun; set => _localCredentialComponent.FirstRun = value; }
        public bool? BiometricsPreference { get => _localCredentialComponent.BiometricsPreference; set => _localCredentialComponent.BiometricsPreference = value; }

        public bool ChangePassword(string currentPassword, string newPassword)
        {
            return _localCredentialComponent.ChangePassword(currentPassword, newPassword);
        }

        public void Clear()
        {
            _localCredentialComponent.Clear();
        }

        public void ClearExceptDeviceAddress()
        {
            _localCredentialComponent.ClearExceptDeviceAddress();
        }

        public async Task<bool> CompleteCredentialRenewalAsync(CredentialBoundEvent inboundEvent)
        {
            return await _localCredentialComponent.CompleteCredentialRenewalAsync(inboundEvent);
        }

        public void CompleteLocalCredential(string password, bool useBiometrics)
        {
            _localCredentialComponent.CompleteLocalCredential(password, useBiometrics);
        }

        public LoginResult GetPasswordStatus()
        {
            return _localCredentialComponent.GetPasswordStatus();
        }

        public bool IsRegistered()
        {
            return _localCredentialComponent.IsRegistered();
        }

        public Task<LoginResult> LoginUsingBiometricAsync()
        {
            return _localCredentialComponent.LoginUsingBiometricAsync();
        }

        public Task<LoginResult> LoginUsingKeystoreAsync()
        {
            return _localCredentialComponent.LoginUsingKeystoreAsync();
        }

        public Task<LoginResult> LoginUsingPasswordAsync(string password)
        {
            return _localCredentialComponent.LoginUsingPasswordAsync(password);
        }

        public void Logout()
        {
            _localCredentialComponent.Logout();
        }

        public Task<bool> RegisterCredentialAsync(string assuranceToken)
        {
            return _localCredentialComponent.RegisterCredentialAsync(assuranceToken);
        }

        public void Setup(string credentialToken, string processId, string emailAddress, string userPassword, bool useBiometrics, string firstName, string lastName, string dateOfBirth, string deviceAddress, string identityId, string p10, string correlationId)
        {
            // The account credential is written even when null or blank, whereas each later value
            // is written only when it is not blank.
            _secureStorage.SetValue(StorageKey.AccountCredential.ToString(), credentialToken);
            if (!string.IsNullOrWhiteSpace(identityId))
            {
                _secureStorage.SetValue(StorageKey.IdentityId.ToString(), identityId);
            }

            if (!string.IsNullOrWhiteSpace(deviceAddress))
            {
                _secureStorage.SetValue(StorageKey.DeviceAddress.ToString(), deviceAddress);
            }

            if (!string.IsNullOrWhiteSpace(p10))
            {
                // The key is StorageKey.Pkcs10's text followed directly by correlationId with no
                // separator, so a correlationId of c1 yields a key ending in c1.
                _secureStorage.SetValue($"{StorageKey.Pkcs10}{correlationId}", p10);
            }

            // CurrentSession and its SessionProcess must be non-null; otherwise a
            // NullReferenceException is thrown after the storage writes above have already been
            // made.
            _application.CurrentSession.SessionProcess.ProcessId = processId;
            _localCredentialComponent.CompleteLocalCredential(userPassword, useBiometrics);
            _identityComponent.RegisterUser(emailAddress);
            _identityComponent.UpdateIdentity(firstName, lastName, dateOfBirth);
            // FirstRun is cleared only after the credential and identity steps succeed; if any of
            // them throws, FirstRun keeps its earlier value.
            _localCredentialComponent.FirstRun = false;
        }

        public void Setup(string p12, string p12Password, string credentialId, string credentialQualifier)
        {
            // Each value is stored only when non-blank. A blank qualifier leaves the qualified
            // keys as bare prefixes and skips the unqualified qualifier keys below.
            if (!string.IsNullOrWhiteSpace(p12))
            {
                _secureStorage.SetValue($"{StorageKey.CREDENTIAL}{credentialQualifier}", p12);
            }

            if(!string.IsNullOrWhiteSpace(p12Password))
            {
                _secureStorage.SetValue($"{StorageKey.PASSWORD}{credentialQualifier}", p12Password);
            }

            if(!string.IsNullOrWhiteSpace(credentialId))
            {
                _secureStorage.SetValue($"{StorageKey.CREDENTIAL_ID}{credentialQualifier}", credentialId);
                // The id is kept twice, once under the qualified key and once under the plain
                // CredentialId key.
                _secureStorage.SetValue(StorageKey.CredentialId.ToString(), credentialId);
            }

            if(!string.IsNullOrWhiteSpace(credentialQualifier))
            {
                _secureStorage.SetValue(StorageKey.CredentialQualifier.ToString(), credentialQualifier);
                // The same qualifier is stored under both the credential and the account qualifier
                // keys.
                _secureStorage.SetValue(StorageKey.AccountQualifier.ToString(), credentialQualifier);
            }
        }

        /// <summary>
        /// Puts in place what an earlier version of the app kept: the version it recorded and its credential under the keys without a qualifier
        /// </summary>
        public void SetupEarlierVersion(string applicationVersion, string access2014Credential, string access2014CredentialExpiry, string access2014RefreshCredential)
        {
            // The version is written to file storage, while the credential values go to secure
            // storage.
            if (!string.IsNullOrWhiteSpace(applicationVersion))
            {
                _fileStorage.SetValue(StorageKey.ApplicationVersion.ToString(), applicationVersion);
            }

            if (!string.IsNullOrWhiteSpace(access2014Credential))
            {
                // Only the credential is checked for blankness; the expiry and refresh values are
                // written alongside it even when null or blank.
                _secureStorage.SetValue(StorageKey.Access2014Credential.ToString(), access2014Credential);
                _secureStorage.SetValue(StorageKey.Access2014CredentialExpiry.ToString(), access2014CredentialExpiry);
                _secureStorage.SetValue(StorageKey.Access2014RefreshCredential.ToString(), access2014RefreshCredential);
            }
        }

        public bool ShowBiometricChallenge()
        {
            return _localCredentialComponent.ShowBiometricChallenge();
        }

        public async Task<bool> StartCredentialRenewalAsync(RenewalRequiredEvent inboundEvent)
        {
            return await _localCredentialComponent.StartCredentialRenewalAsync(inboundEvent);
        }
    }
}
