namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// The context of a session in which nobody has logged in: no principal, no credential.
    /// </summary>
    public class UnauthenticatedContext : IAuthenticationContext
    {
        public static UnauthenticatedContext Instance { get; } = new UnauthenticatedContext();

        public AuthenticationState AuthenticatedState => AuthenticationState.Unauthenticated;

        public string AuthenticatedSessionIdentity => null;

        public INorriNexPrincipal Current => null;

        public ICredential CurrentCredential => null;

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private UnauthenticatedContext()
        {
        }
    }
}
