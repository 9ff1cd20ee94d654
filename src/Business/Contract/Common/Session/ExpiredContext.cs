namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// The context of a session that has ended, and why it ended.
    /// </summary>
    public class ExpiredContext : IAuthenticationContext
    {
        public LogoutReason ExpiryReason { get; }

        /// <summary>
        /// Only RequestedByUser counts as user initiated; timeouts and the other reasons do not.
        /// </summary>
        public bool IsUserInitiatedLogout => ExpiryReason == LogoutReason.RequestedByUser;

        public AuthenticationState AuthenticatedState => AuthenticationState.Expired;

        /// <summary>
        /// There is no principal or credential, so code that reads Current must handle null.
        /// </summary>
        public string AuthenticatedSessionIdentity => null;

        public INorriNexPrincipal Current => null;

        public ICredential CurrentCredential => null;

        public ExpiredContext(LogoutReason expiryReason)
        {
            ExpiryReason = expiryReason;
        }
    }
}
