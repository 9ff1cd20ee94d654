/*
 * An immutable authentication context holding the state, principal, credential and session
 * identity exactly as passed to the constructor.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public class AuthenticationContext : IAuthenticationContext
    {
        public AuthenticationState AuthenticatedState { get; }

        public string AuthenticatedSessionIdentity { get; }

        public INorriNexPrincipal Current { get; }

        public ICredential CurrentCredential { get; }

        /// <summary>
        /// The constructor takes the session identity last, while the properties list it second, so
        /// take care when passing arguments by position.
        /// </summary>
        public AuthenticationContext(AuthenticationState authenticatedState, INorriNexPrincipal current,
            ICredential currentCredential, string authenticatedSessionIdentity)
        {
            AuthenticatedState = authenticatedState;
            Current = current;
            CurrentCredential = currentCredential;
            AuthenticatedSessionIdentity = authenticatedSessionIdentity;
        }
    }
}
