using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Session;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Gives the token of a type, kept in <see cref="ITokenStorageComponent"/> while it is not about to expire.
    /// The app makes two kinds itself: the access token, by logging in at the OpenID server with the keystore
    /// credential, and the assertion / verification command, JWTs it signs with that credential for the API.
    /// The assurance and credential tokens come from the server and are given as they were kept.
    /// </summary>
    public class TokenServiceComponent : BaseTokenComponent, ITokenServiceComponent
    {
        private readonly ITokenStorageComponent _tokenStorageComponent;
        private readonly IOpenIdComponent _openIdComponent;
        private readonly ICryptoComponent _cryptoComponent;
        private readonly IHttpConfig _config;

        public TokenServiceComponent(
            ITokenStorageComponent tokenStorageComponent,
            IOpenIdComponent openIdComponent,
            ICryptoComponent cryptoComponent,
            IHttpConfig httpConfig)
        {
            _tokenStorageComponent = tokenStorageComponent;
            _openIdComponent = openIdComponent;
            _cryptoComponent = cryptoComponent;
            _config = httpConfig;
        }

        /// <summary>
        /// A kept token is reused until it is about to expire. After that it is made again, if this
        /// type can be made here.
        /// </summary>
        public async Task<string> CreateAsync(BusinessTokenType tokenType)
        {
            var token = _tokenStorageComponent.Get(tokenType);
            if (!string.IsNullOrWhiteSpace(token) && !IsExpiring(token))
            {
                return token;
            }

            switch (tokenType)
            {
                case BusinessTokenType.AccessToken:
                    // The user identity is the subject of the kept credential token.
                    var response = await _openIdComponent.AuthenticateAsync(GetCredential(), GetUserIdentity());
                    token = response?.AccessToken;
                    break;
                // Both types are made the same way but stored under separate keys.
                case BusinessTokenType.Assertion:
                case BusinessTokenType.VerificationCommand:
                    token = CreateAssertion(GetCredential());
                    break;
                // Assurance and credential tokens are never made here. The kept value, even if
                // expiring or null, is returned and nothing is stored.
                default:
                    return token;
            }

            // A failed login gives null and stores nothing, so the next call tries again.
            if (!string.IsNullOrWhiteSpace(token))
            {
                _tokenStorageComponent.Set(tokenType, token);
            }

            return token;
        }

        public string GetTokenIdentity(string token)
        {
            var handler = new JwtSecurityTokenHandler();
            // A value that is not a readable JWT, null included, gives null.
            return handler.CanReadToken(token) ? handler.ReadJwtToken(token).Subject : null;
        }

        /// <summary>
        /// Only the session tokens are removed; the credential token is kept.
        /// </summary>
        public void Clear()
        {
            _tokenStorageComponent.Remove(BusinessTokenType.AccessToken);
            _tokenStorageComponent.Remove(BusinessTokenType.Assertion);
            _tokenStorageComponent.Remove(BusinessTokenType.VerificationCommand);
        }

        /// <summary>
        /// The credential the tokens are made with: the one the keystore holds
        /// </summary>
        protected virtual KeystoreCredential GetCredential()
        {
            return new KeystoreCredential(_cryptoComponent);
        }

        private string GetUserIdentity()
        {
            return GetTokenIdentity(_tokenStorageComponent.Get(BusinessTokenType.CredentialToken));
        }

        private string CreateAssertion(KeystoreCredential credential)
        {
            var signingCredentials = credential.CreateSigningCredentials();

            // Unlike the OpenID assertions, the audience here is the API base URL and the subject
            // is the user's identity.
            var token = new JwtSecurityToken(GetClientId(credential.CredentialId), _config.BaseUrl, new List<Claim>
            {
                new Claim("jti", Guid.NewGuid().ToString()),
                new Claim("sub", GetUserIdentity())
            }, ServerDateTime.UtcNow, ServerDateTime.UtcNow.AddHours(1), signingCredentials);

            var xCert = new List<string> { Convert.ToBase64String(((X509SecurityKey)signingCredentials.Key).Certificate.GetRawCertData()) };
            token.Header.Add("x5c", xCert);

            return GetStringToken(token);
        }
    }
}
