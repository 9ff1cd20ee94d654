using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Session
{
    /// <summary>
    /// Gives the log the identity of the current session.
    /// </summary>
    public class AuthenticatedSessionHandler : ISessionHandler
    {
        private readonly ISession _session;

        /// <summary>
        /// Read from the session on every call, so it follows any change to the session identity.
        /// </summary>
        public string SessionId => _session.SessionIdentity;

        public AuthenticatedSessionHandler(ISession session)
        {
            _session = session;
        }
    }
}
