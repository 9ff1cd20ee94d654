/*
 * JWT helpers for token components: expiry tests, serialisation, and building and running
 * validation. Every time check is made against ServerDateTime.UtcNow, not the device clock.
 * GetTokenValidationParameters wires in ValidateLifeTimeAgainstServerDateTime and a custom
 * signature provider factory. ValidateTokenAsync applies those parameters and turns token failures
 * into a BusinessException with the ValidationFailed code.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Tokens;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Services.Date;

namespace pribeRel.Business.Component
{
    public abstract class BaseTokenComponent
    {
        protected string GetClientId(string credentialId)
        {
            // The client id is the fixed prefix followed by the credential id, with no separator
            // added.
            return "https://app.example/" + credentialId;
        }

        /// <summary>
        /// True when the token expires within 30 seconds. For example, with ValidTo at 12:00:20 and
        /// server time 12:00:00, 12:00:20 &lt; 12:00:30, so it returns true. A token the handler
        /// cannot read also counts as expiring.
        /// </summary>
        protected bool IsExpiring(string existingtoken)
        {
            var handler = new JwtSecurityTokenHandler();
            if (handler.CanReadToken(existingtoken))
            {
                var readableToken = handler.ReadJwtToken(existingtoken);
                return readableToken.ValidTo.ToUniversalTime() < ServerDateTime.UtcNow.AddSeconds(30);
            }
            return true;
        }

        /// <summary>
        /// Strict comparison with no margin. A token the handler cannot read is treated as expired.
        /// </summary>
        protected bool HasExpired(string existingtoken)
        {
            var handler = new JwtSecurityTokenHandler();
            if (handler.CanReadToken(existingtoken))
            {
                var readableToken = handler.ReadJwtToken(existingtoken);
                return readableToken.ValidTo.ToUniversalTime() < ServerDateTime.UtcNow;
            }

            return true;
        }

        protected string GetStringToken(JwtSecurityToken token)
        {
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            if (handler.CanWriteToken)
                return handler.WriteToken(token);
            // An empty string signals that the handler could not write the token.
            return String.Empty;
        }

        protected ClaimsPrincipal ValidateTokenAsync(string jwt, TokenValidationParameters tokenValidationParameters)
        {
            var tokenValidator = new JwtSecurityTokenHandler();

            try
            {
                SecurityToken validToken;
                // Runs synchronously despite the method name. Only SecurityTokenException and its
                // subclasses are wrapped; any other exception propagates unchanged.
                var result = tokenValidator.ValidateToken(jwt, tokenValidationParameters, out validToken);
                return result;
            }
            catch (SecurityTokenException ex)
            {
                throw new BusinessException(BusinessExceptionCode.ValidationFailed, ex);
            }
        }

        protected TokenValidationParameters GetTokenValidationParameters(string issuer, string audience,
            ICollection<SecurityKey> signingKeys)
        {
            // Issuer, audience, signature and lifetime are all validated. The lifetime decision is
            // delegated to ValidateLifeTimeAgainstServerDateTime, so the server clock governs it.
            var result = new TokenValidationParameters
            {
                RequireExpirationTime = true,
                RequireSignedTokens = true,
                ValidateIssuer = true,
                ValidateIssuerSigningKey = true,
                ClockSkew = TimeSpan.FromMinutes(2),
                ValidIssuer = issuer,
                ValidAudiences = new[] { audience },
                IssuerSigningKeys = signingKeys,
                ValidateLifetime = true,
                LifetimeValidator = ValidateLifeTimeAgainstServerDateTime,
                CryptoProviderFactory = new Token.CustomSignatureProviderFactory()
            };

            return result;
        }

        /// <summary>
        /// Rejects a not-before more than two minutes ahead of server time, and any expiry at or
        /// before server time. Example: with server time 12:00:00, nbf 12:01:30 passes because it
        /// is not later than 12:02:00, and exp 11:59:59 fails. A missing expiry is accepted here.
        /// </summary>
        private bool ValidateLifeTimeAgainstServerDateTime(DateTime? before, DateTime? expires, SecurityToken securityToken, TokenValidationParameters validationParameters)
        {
            if (before.HasValue && before.Value.ToUniversalTime() > ServerDateTime.UtcNow.AddMinutes(2))
            {
                return false;
            }
            if (expires.HasValue)
            {
                return expires.Value.ToUniversalTime() > ServerDateTime.UtcNow;
            }
            return true;
        }

        protected string ToString(ClaimsPrincipal principal)
        {
            // Builds the text "Identity: {identity}, type=value;type=value", with an empty claim
            // list when Claims is null.
            var temp = principal.Claims == null ? "" : string.Join(";", principal.Claims.Select(x => x.Type + "=" + x.Value));
            return String.Format("Identity: {0}, {1}", principal.Identity, temp);
        }

    }
}
