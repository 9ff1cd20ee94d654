/*
 * The current session: its identity, its process, and an authentication context that can be
 * replaced. Clear resets the session.
 */
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Session
{
    public interface ISession
    {
        string SessionIdentity { get; }

        IProcess SessionProcess { get; }

        IAuthenticationContext AuthenticatedContext { get; set; }

        void Clear();
    }
}
