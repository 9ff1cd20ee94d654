/*
 * Describes a login outcome. The two-number constructor builds an unauthenticated result carrying
 * the remaining attempts and lock delay. The context constructor marks the result authenticated
 * with both numbers at zero. ExpiredLoginResult goes through the context constructor and then sets
 * CertificateExpired.
 */
using EnsureThat;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Model
{
    public class LoginResult
    {
        public IAuthenticationContext AuthenticationContext { get; }
        public bool Authenticated { get; }
        public int RemainingAttempts { get; }

        public bool CertificateExpired { get; protected set; }
        public int LockedDelay { get; }

        public LoginResult(int remainingAttempts, int lockedDelay)
        {
            Authenticated = false;
            RemainingAttempts = remainingAttempts;
            LockedDelay = lockedDelay;
            CertificateExpired = false;
        }

        /// <summary>
        /// Chains to this(0, 0) first, which resets attempts and delay and sets Authenticated
        /// false. The null check and the switch to Authenticated true run after that.
        /// </summary>
        public LoginResult(IAuthenticationContext context) : this(0, 0)
        {
            EnsureArg.IsNotNull(context);
            Authenticated = true;
            AuthenticationContext = context;
        }
    }

    public class ExpiredLoginResult : LoginResult
    {
        public ExpiredLoginResult() : base(UnauthenticatedContext.Instance)
        {
            CertificateExpired = true;
        }
    }
}
