using System.Threading.Tasks;

namespace pribeRel.Services.OpenId.Contract
{
    /// <summary>
    /// Callers must treat a null result as a refused grant.
    /// </summary>
    public interface IOpenIdService
    {
        /// <summary>
        /// Asks the token endpoint for tokens; null when the server refuses the grant as invalid
        /// </summary>
        Task<OpenIdResponse> AuthenticateAsync(OpenIdRequest request);
    }
}
