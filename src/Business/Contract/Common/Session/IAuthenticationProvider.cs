/*
 * Checks a credential and reports the outcome as an AuthenticationResult. It also exposes the
 * current authentication state.
 */
using System.Threading.Tasks;

namespace pribeRel.Business.Contract.Common.Session
{
    public interface IAuthenticationProvider
    {
        AuthenticationState AuthenticatedState { get; }

        Task<AuthenticationResult> Authenticate(ICredential credential);
    }
}
