/*
 * Logs the user in by one of three credential types and turns the provider's answer into a
 * LoginResult. A keystore credential goes to the OpenID provider, while a password or biometric
 * credential goes to the self-asserted provider. On success every path builds an
 * AuthenticationContext from the provider's AuthenticatedState, the returned principal, the
 * credential used and the session identity. On failure it returns the remaining attempts and lock
 * delay instead. Password and biometric logins read the credential id from secure storage.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Session;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    public class AuthenticationComponent : IAuthenticationComponent
    {
        private readonly IStorage _secureStorage;
        private readonly ICryptoComponent _cryptoComponent;

        private readonly IAuthenticationProvider _openIdAuthenticationProvider;
        private readonly IAuthenticationProvider _selfAssertedAuthenticationProvider;

        public AuthenticationComponent(IStorage secureStorage, IAuthenticationProvider openIdAuthenticationProvider, IAuthenticationProvider selfAssertedAuthenticationProvider, ICryptoComponent cryptoComponent)
        {
            _secureStorage = secureStorage;

            _openIdAuthenticationProvider = openIdAuthenticationProvider;
            _selfAssertedAuthenticationProvider = selfAssertedAuthenticationProvider;
            _cryptoComponent = cryptoComponent;
        }

        public async Task<LoginResult> LoginUsingKeystoreAsync()
        {
            // Expiry is checked before the provider is contacted, so an expired certificate never
            // reaches the server. The check uses its own KeystoreCredential, and a second one is
            // built for authentication.
            var expired = _cryptoComponent.HasCredentialExpired(new KeystoreCredential(_cryptoComponent));
            if (expired)
            {
                return new ExpiredLoginResult();
            }


            ICredential credential = new KeystoreCredential(_cryptoComponent);
            var authenticationResult = await _openIdAuthenticationProvider.Authenticate(credential);

            if (authenticationResult.Authenticated)
            {
                // AuthenticatedState is read from the provider after Authenticate has completed,
                // so it reflects this login.
                return new LoginResult(new AuthenticationContext(_openIdAuthenticationProvider.AuthenticatedState, authenticationResult.Principal, credential, authenticationResult.AuthenticatedSessionIdentity));
            }

            // The failure result carries no context, only the remaining attempts and the lock
            // delay reported by the provider.
            return new LoginResult(authenticationResult.RemainingAttempts, authenticationResult.LockedDelay);
        }

        public async Task<LoginResult> LoginUsingPasswordAsync(string password)
        {
            // The credential id comes from storage, where CryptoComponent.InsertPublicCertificate
            // writes it when a certificate is installed.
            ICredential credential = new SelfAssertedCredential(password, GetCredentialId());
            var authenticationResult = await _selfAssertedAuthenticationProvider.Authenticate(credential);

            if (authenticationResult.Authenticated)
            {
                return new LoginResult(new AuthenticationContext(_selfAssertedAuthenticationProvider.AuthenticatedState, authenticationResult.Principal, 
                    credential, authenticationResult.AuthenticatedSessionIdentity));
            }

            return new LoginResult(authenticationResult.RemainingAttempts, authenticationResult.LockedDelay);
        }

        public async Task<LoginResult> LoginUsingBiometricAsync()
        {
            // Biometric login shares the self-asserted provider with password login and differs
            // only in the credential type handed over.
            ICredential credential = new BiometricCredential(GetCredentialId());
            var authenticationResult = await _selfAssertedAuthenticationProvider.Authenticate(credential);

            if (authenticationResult.Authenticated)
            {
                return new LoginResult(new AuthenticationContext(_selfAssertedAuthenticationProvider.AuthenticatedState, authenticationResult.Principal, credential, authenticationResult.AuthenticatedSessionIdentity));
            }

            return new LoginResult(authenticationResult.RemainingAttempts, authenticationResult.LockedDelay);
        }

        /// <summary>
        /// Returns whatever secure storage holds under the CredentialId key.
        /// </summary>
        private string GetCredentialId()
        {
            return _secureStorage.GetValue(StorageKey.CredentialId.ToString());
        }
    }
}
