/*
 * Describes the requests sent to the OpenId token endpoint, each able to log itself.
 * ExtensionGrantRequest supplies the form-encoded headers and the body fields of a JWT bearer
 * grant, built from the user's and the device's signed tokens.
 */
using System.Collections.Generic;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.OpenId.Contract
{
    public abstract class OpenIdRequest
    {
        public abstract void Log(ILogger logger);
    }

    /// <summary>
    /// A JWT bearer grant (RFC 7523): the user's signed assertion is the grant, the device's signed assertion authenticates the client
    /// </summary>
    public class ExtensionGrantRequest : OpenIdRequest
    {
        public const string GrantType = "urn:ietf:params:oauth:grant-type:jwt-bearer";
        public const string ClientAssertionType = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

        private readonly string _userToken;
        private readonly string _deviceToken;

        public ExtensionGrantRequest(string userToken, string deviceToken)
        {
            _userToken = userToken;
            _deviceToken = deviceToken;
        }

        public IDictionary<string, string> GetHeaders() => new Dictionary<string, string>
        {
            { "Accept", "application/json" },
            { "Content-Type", "application/x-www-form-urlencoded" }
        };

        /// <summary>
        /// The user token goes as assertion and the device token as client_assertion. Scope openid
        /// asks the server for an id token.
        /// </summary>
        public IDictionary<string, string> GetPayload() => new Dictionary<string, string>
        {
            { "grant_type", GrantType },
            { "assertion", _userToken },
            { "client_assertion_type", ClientAssertionType },
            { "client_assertion", _deviceToken },
            { "scope", "openid" }
        };

        /// <summary>
        /// Logs only the grant type, so neither token reaches the log.
        /// </summary>
        public override void Log(ILogger logger)
        {
            logger.Debug($"OpenId request: grant_type={GrantType}");
        }
    }
}
