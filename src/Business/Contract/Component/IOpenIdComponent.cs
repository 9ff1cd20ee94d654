/*
 * Authenticates asynchronously from an ICredential and a user identity string, returning an
 * OpenIdResponseModel.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IOpenIdComponent
    {
        Task<OpenIdResponseModel> AuthenticateAsync(ICredential credential, string userIdentity);
    }
}
