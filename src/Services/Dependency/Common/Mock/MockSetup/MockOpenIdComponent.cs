/*
 * Subclasses OpenIdComponent and overrides how assertion tokens are built and how incoming tokens
 * are validated. Both assertion methods return fixed strings. The device path still calls
 * CreateSigningCredentials on the credential. The validation parameters turn off signature,
 * lifetime, issuer, audience, actor and replay checks. The signature validator simply parses the
 * token into a JwtSecurityToken, so any well-formed JWT is accepted.
 */
namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    using System.IdentityModel.Tokens.Jwt;
    using System.Threading.Tasks;
    using pribeRel.Business.Component;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Session;
    using pribeRel.Services.Http.Contract;
    using pribeRel.Services.Log.Contract;
    using pribeRel.Services.OpenId.Contract;
    using Microsoft.IdentityModel.Tokens;

    public class MockOpenIdComponent : OpenIdComponent
    { 
        public MockOpenIdComponent(
            ILogger logger,
            IHttpConfig httpConfig,
            IOpenIdService openIdService,
            ITermsAndConditionsComponent termsAndConditionsComponent
        ) : base (logger, httpConfig, openIdService, termsAndConditionsComponent)
        {
        }

        protected override string CreateExtensionGrantAssertionDeviceToken(KeystoreCredential credential)
        {
            // The call is made only for its effect on the credential, and its result is ignored; a
            // null credential throws here, unlike the user-token path, which never touches its
            // credential.
            credential.CreateSigningCredentials();
            return "DEVICE_ASSERTION_TOKEN_PLACEHOLDER";
        }

        protected override string CreateExtensionGrantAssertionUserToken(KeystoreCredential credential, string userIdentity)
        {
            return "USER_ASSERTION_TOKEN_PLACEHOLDER";
        }
        /// <summary>
        /// credentialId is ignored, and since nothing is awaited the returned task is already
        /// completed.
        /// </summary>
        protected override async Task<TokenValidationParameters> GetTokenValidationParametersAsync(string credentialId)
        {
            return new TokenValidationParameters
            {
                RequireSignedTokens = false,
                RequireExpirationTime = false,
                ValidateActor = false,
                ValidateIssuer = false,
                ValidateAudience = false,
                ValidateLifetime = false,
                ValidateTokenReplay = false,
                ValidateIssuerSigningKey = false,
                SignatureValidator = new SignatureValidator(HandleSignatureValidator),
            };
        }

        protected SecurityToken HandleSignatureValidator(string token, TokenValidationParameters validationParameters)
        {
            // The JwtSecurityToken constructor parses the compact JWT string without checking its
            // signature, and throws if the string is not a well-formed JWT.
            return new JwtSecurityToken(token);
        }
    }
}
