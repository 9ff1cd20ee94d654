/*
 * Authenticates a keystore credential to the OpenID token endpoint with an extension grant. It
 * first calls the terms and conditions endpoint. It then signs two one-hour JWT assertions with
 * the credential's key, one for the device and one for the user, and sends both. The returned
 * identity token is validated against the issuer and signing keys from the server's OpenID
 * discovery document. OpenIdException failures are turned into RecoverableAuthenticationException.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Session;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.OpenId.Contract;
using ExtensionGrantRequest = pribeRel.Services.OpenId.Contract.ExtensionGrantRequest;

namespace pribeRel.Business.Component
{
    public class OpenIdComponent : BaseTokenComponent, IOpenIdComponent
    {
        private readonly IHttpConfig _config;
        private readonly IOpenIdService _openIdService;
        private readonly ILogger _logger;
        private readonly ITermsAndConditionsComponent _termsAndConditionsComponent;

        /// <summary>
        /// Audience of both assertions. It is also the audience checked when debug logging
        /// validates an assertion against its own key.
        /// </summary>
        private const string _audience = "https://pribeRel.gov.au/connect/token";


        public OpenIdComponent(
            ILogger logger,
            IHttpConfig httpConfig,
            IOpenIdService openIdService,
            ITermsAndConditionsComponent termsAndConditionsComponent)
        {
            _logger = logger;
            _openIdService = openIdService;
            _config = httpConfig;
            _termsAndConditionsComponent = termsAndConditionsComponent;
        }

        public async Task<OpenIdResponseModel> AuthenticateAsync(ICredential credential, string userIdentity)
        {
            // Makes up to five calls to the terms and conditions endpoint and stops at the first
            // success. If all five fail, authentication still continues.
            await SynchroniseServerDateTimeAsync();

            // Only a KeystoreCredential can sign the assertions; any other type throws
            // ArgumentException.
            if (!(credential is KeystoreCredential keystoreCredential))
            {
                throw new ArgumentException(string.Format("Unable to perform a token authentication with an unsupported credential type: {0}", credential.GetType().Name));
            }

            string deviceToken = CreateExtensionGrantAssertionDeviceToken(keystoreCredential);
            string userToken = CreateExtensionGrantAssertionUserToken(keystoreCredential, userIdentity);
            var request = new ExtensionGrantRequest(userToken, deviceToken);

            try
            {
                var response = await _openIdService.AuthenticateAsync(request);

                // A null response or a missing identity token returns null instead of throwing.
                if (response?.Response.IdentityToken != null)
                {
                    // The identity token is checked against the discovery issuer, with the client
                    // id derived from the credential id as audience.
                    var tokenValidationParams = await GetTokenValidationParametersAsync(credential.CredentialId);
                    return new OpenIdResponseModel(ValidateTokenAsync(response.Response.IdentityToken, tokenValidationParams), response.Response.AccessToken);
                }
                else
                    return null;
            }
            catch (OpenIdException openIdException)
            {
                // Unauthorised maps to OpenIdNotAuthorised, and every other OpenIdException code
                // maps to OpenIdResponseInvalid. Exceptions of other types propagate unchanged.
                if (openIdException.Code == OpenIdErrorCode.Unauthorised.ToString())
                {
                    _logger.Error($"OpenId validation failed with {openIdException.Description}", openIdException, openIdException.Code);
                    throw new RecoverableAuthenticationException(BusinessExceptionCode.OpenIdNotAuthorised);
                }

                _logger.Error($"OpenId response invalid: {openIdException.Description}", openIdException, openIdException.Code);
                throw new RecoverableAuthenticationException(BusinessExceptionCode.OpenIdResponseInvalid);
            }
        }

        protected virtual string CreateExtensionGrantAssertionUserToken(KeystoreCredential credential, string userIdentity)
        {
            var clientId = GetClientId(credential.CredentialId);
            var signingCredentials = credential.CreateSigningCredentials();

            // The issuer is the client id and the subject is the given user identity. Each token
            // gets a random jti and is valid for one hour from ServerDateTime.UtcNow.
            var token = new JwtSecurityToken(clientId, _audience, new List<Claim>
            {
                    new Claim("jti", Guid.NewGuid().ToString()),
                    new Claim("sub", userIdentity)
            }, ServerDateTime.UtcNow, ServerDateTime.UtcNow.AddHours(1), signingCredentials);

            // The x5c header carries the signing certificate as Base64 DER. The cast throws if the
            // key is not an X509SecurityKey.
            var xCert = new List<string> { Convert.ToBase64String(((X509SecurityKey)signingCredentials.Key).Certificate.GetRawCertData()) };
            token.Header.Add("x5c", xCert);


            var stringToken = GetStringToken(token);

            // Debug only: validates the token against its own key and logs the resulting
            // principal, with the token text redacted.
            if (_logger.IsEnabled(LogLevel.Debug))
            {
                var principal = ValidateTokenAsync(stringToken, GetTokenValidationParameters(clientId, _audience, new List<SecurityKey> { signingCredentials.Key }));
                _logger.Debug($"UserToken: [redacted]\nPrincipal: {ToString(principal)}", true);
            }

            return stringToken;
        }

        protected virtual string CreateExtensionGrantAssertionDeviceToken(KeystoreCredential credential)
        {
            var clientId = GetClientId(credential.CredentialId);
            var signingCredentials = credential.CreateSigningCredentials();

            // Same as the user assertion, except the subject is the client id itself.
            var token = new JwtSecurityToken(clientId, _audience, new List<Claim>
            {
                new Claim("jti", Guid.NewGuid().ToString()),
                new Claim("sub",  GetClientId(credential.CredentialId))
            }, ServerDateTime.UtcNow, ServerDateTime.UtcNow.AddHours(1), signingCredentials);

            var xCert = new List<string> { Convert.ToBase64String(((X509SecurityKey)signingCredentials.Key).Certificate.GetRawCertData()) };
            token.Header.Add("x5c", xCert);


            var stringToken = GetStringToken(token);

            if (_logger.IsEnabled(LogLevel.Debug))
            {
                var principal = ValidateTokenAsync(stringToken, GetTokenValidationParameters(clientId, _audience, new List<SecurityKey> { signingCredentials.Key }));
                _logger.Debug($"ExtensionGrant: [redacted]\nPrincipal: {ToString(principal)}", true);
            }

            return stringToken;
        }
        
        protected virtual async Task<TokenValidationParameters> GetTokenValidationParametersAsync(string credentialId)
        {
            // Trailing slashes are trimmed from BaseUrl so the discovery path is joined with
            // exactly one slash.
            string auth0Domain = _config.BaseUrl.TrimEnd('/') + "/core/.well-known/openid-configuration";
            // A new ConfigurationManager is made on each call, so its cache does not carry over
            // and discovery metadata and keys are fetched again every time.
            IConfigurationManager<OpenIdConnectConfiguration> configurationManager =
                new ConfigurationManager<OpenIdConnectConfiguration>(auth0Domain, new OpenIdConnectConfigurationRetriever());
            OpenIdConnectConfiguration openIdConfig = await configurationManager.GetConfigurationAsync(CancellationToken.None);

            return GetTokenValidationParameters(openIdConfig.Issuer, GetClientId(credentialId), openIdConfig.SigningKeys);
        }

        private async Task SynchroniseServerDateTimeAsync()
        {
            int TimeSyncRetryCount = 5;
            while (TimeSyncRetryCount > 0)
            {
                BusinessResult<TermsAndConditionsBusinessResponseModel> result = await _termsAndConditionsComponent.GetTermsAndConditionsAsync();
                if (result.Successful)
                {
                    break;
                }
                TimeSyncRetryCount--;
            }
        }

    }
}
