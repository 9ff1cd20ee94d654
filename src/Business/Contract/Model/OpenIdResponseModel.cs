/*
 * Pairs a claims principal with an access token string. Both are stored exactly as given, with no
 * null or empty checks.
 */
using System.Security.Claims;

namespace pribeRel.Business.Contract.Model
{
    public class OpenIdResponseModel
    {
        public ClaimsPrincipal Identity { get; }

        public string AccessToken { get; }

        public OpenIdResponseModel(ClaimsPrincipal identity, string accessToken)
        {
            Identity = identity;
            AccessToken = accessToken;
        }
    }
}
