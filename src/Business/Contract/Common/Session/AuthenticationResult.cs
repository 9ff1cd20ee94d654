/*
 * The outcome of an authentication attempt. It either failed, carrying the remaining attempts and
 * a lock delay, or succeeded, carrying a principal and a session identity.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public class AuthenticationResult
    {
        public bool Authenticated { get; }

        public INorriNexPrincipal Principal { get; }

        public string AuthenticatedSessionIdentity { get; }

        public int RemainingAttempts { get; }

        public int LockedDelay { get; }

        public AuthenticationResult(int remainingAttempts, int lockedDelay)
        {
            Authenticated = false;
            RemainingAttempts = remainingAttempts;
            LockedDelay = lockedDelay;
        }

        /// <summary>
        /// Chains to the failure constructor, so both counters are 0, and then sets Authenticated
        /// to true. On failure, Principal and AuthenticatedSessionIdentity stay null.
        /// </summary>
        public AuthenticationResult(INorriNexPrincipal principal, string authenticatedSessionIdentity) : this(0, 0)
        {
            Authenticated = true;
            Principal = principal;
            AuthenticatedSessionIdentity = authenticatedSessionIdentity;
        }
    }
}
