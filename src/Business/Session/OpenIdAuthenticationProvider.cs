/*
 * Logs a credential in through the OpenID component and records the outcome in token and secure
 * storage. On a response it stores the access token, saves the name-identifier claim as the
 * identity id, then builds a principal from secure storage and the stored proofing level.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Session
{
    /// <summary>
    /// Logs the identity in at the OpenID server with the device's keystore credential. The user identity asserted
    /// is the subject of the credential token; the access token that comes back is kept for the API calls,
    /// and the subject of the identity token is kept as the identity id.
    /// </summary>
    public class OpenIdAuthenticationProvider : IAuthenticationProvider
    {
        private readonly IOpenIdComponent _openIdComponent;
        private readonly ITokenStorageComponent _tokenStorageComponent;
        private readonly ITokenServiceComponent _tokenServiceComponent;
        private readonly IStorage _secureStorage;

        public AuthenticationState AuthenticatedState => AuthenticationState.AuthenticatedPasswordAndKeystore;

        public OpenIdAuthenticationProvider(
            IOpenIdComponent openIdComponent,
            ITokenStorageComponent tokenStorageComponent,
            ITokenServiceComponent tokenServiceComponent,
            IStorage secureStorage)
        {
            _openIdComponent = openIdComponent;
            _tokenStorageComponent = tokenStorageComponent;
            _tokenServiceComponent = tokenServiceComponent;
            _secureStorage = secureStorage;
        }

        public async Task<AuthenticationResult> Authenticate(ICredential credential)
        {
            // The identity asserted at login comes from the stored credential token, decoded by
            // the token service.
            var userIdentity = _tokenServiceComponent.GetTokenIdentity(_tokenStorageComponent.Get(BusinessTokenType.CredentialToken));
            var response = await _openIdComponent.AuthenticateAsync(credential, userIdentity);

            if (response == null)
            {
                // A null response returns a result built from two zeros, and nothing is written to
                // storage.
                return new AuthenticationResult(0, 0);
            }

            _tokenStorageComponent.Set(BusinessTokenType.AccessToken, response.AccessToken);

            var identityId = response.Identity.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            if (!string.IsNullOrWhiteSpace(identityId))
            {
                // The id is written before the principal below is built, so the principal reads it
                // back; a blank claim leaves any earlier stored id in place.
                _secureStorage.SetValue(StorageKey.IdentityId.ToString(), identityId);
            }

            var ipLevel = GetValue(StorageKey.IPLevel);
            // A missing IPLevel key reads as an empty string, which fails to parse and falls back
            // to P1; parsing ignores case, so "p1" gives P1.
            var success = Enum.TryParse(ipLevel, true, out IdentityProofingLevel identityProofingLevel);

            // Each successful login gets a fresh GUID string of 32 hex digits with no hyphens.
            return new AuthenticationResult(new NorriNexPrincipal(_secureStorage, success ? identityProofingLevel : IdentityProofingLevel.P1),
                Guid.NewGuid().ToString("N"));
        }

        private string GetValue(StorageKey key)
            => _secureStorage.HasKey(key.ToString()) ? _secureStorage.GetValue(key.ToString()) : "";
    }
}
