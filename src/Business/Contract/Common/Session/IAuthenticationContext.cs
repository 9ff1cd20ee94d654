/*
 * Who is logged in and how. The expired and unauthenticated implementations return null for the
 * principal, credential and session identity.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public interface IAuthenticationContext
    {
        AuthenticationState AuthenticatedState { get; }

        string AuthenticatedSessionIdentity { get; }

        INorriNexPrincipal Current { get; }

        ICredential CurrentCredential { get; }
    }
}
