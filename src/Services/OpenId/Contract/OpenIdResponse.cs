/*
 * Wraps the token endpoint's JSON reply and the errors of OpenId calls. OpenIdTokenResponse maps
 * id_token and access_token, and OpenIdException reports its OpenIdErrorCode name as its code.
 */
using Newtonsoft.Json;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.OpenId.Contract
{
    public class OpenIdResponse
    {
        public OpenIdTokenResponse Response { get; }

        public OpenIdResponse(string content)
        {
            // Empty or null JSON deserialises to null. The empty token response keeps Response
            // non-null, with both tokens null, while malformed JSON throws.
            Response = JsonConvert.DeserializeObject<OpenIdTokenResponse>(content) ?? new OpenIdTokenResponse();
        }

        public void Log(ILogger logger)
        {
            // Logs only whether each token arrived, never its value.
            logger.Debug($"OpenId response: id_token {(Response.IdentityToken == null ? "missing" : "received")}, access_token {(Response.AccessToken == null ? "missing" : "received")}");
        }
    }

    public class OpenIdTokenResponse
    {
        [JsonProperty("id_token")]
        public string IdentityToken { get; set; }

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }

    public enum OpenIdErrorCode
    {
        ResourceNotFound,
        Unauthenticated,
        Unauthorised,
        InternalError,
        Unexpected
    }

    public class OpenIdException : CodedException
    {
        public OpenIdException(OpenIdErrorCode code, string description) : base(code.ToString(), "", description)
        {
        }
    }
}
