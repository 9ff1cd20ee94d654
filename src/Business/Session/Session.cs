/*
 * Holds the current authentication context and process for one session, and turns each context
 * change into side effects: it copies the context's identity proofing level onto the process and
 * publishes an authenticated or logged-out event. Construction and Clear both create a fresh
 * process before assigning the unauthenticated context, because the setter writes to
 * SessionProcess and needs it in place.
 */
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Event.Contract;

namespace pribeRel.Business.Session
{
    public class Session : ISession
    {
        private readonly IEventService _eventService;

        private IAuthenticationContext _authenticatedContext;

        public string SessionIdentity { get; private set; }
        public IProcess SessionProcess { get; private set; }

        public IAuthenticationContext AuthenticatedContext
        {
            get => _authenticatedContext;
            set
            {
                var previousState = _authenticatedContext?.AuthenticatedState ?? AuthenticationState.Unauthenticated;
                _authenticatedContext = value;
                // This runs for null as well: a null context, or one without a current principal,
                // resets the process level to P1.
                SessionProcess.ProcessIPLevel = value?.Current?.IPLevel ?? IdentityProofingLevel.P1;

                if (value != null)
                {
                    // SessionIdentity changes only for a non-null context; assigning null keeps
                    // the previous identity.
                    SessionIdentity = _authenticatedContext.AuthenticatedSessionIdentity;

                    switch (value.AuthenticatedState)
                    {
                        case AuthenticationState.AuthenticatedPasswordOnly:
                        case AuthenticationState.AuthenticatedPasswordAndKeystore:
                        {
                            _eventService.Publish(EventKey.SystemAuthenticated, value);
                            break;
                        }
                        case AuthenticationState.Unauthenticated:
                        {
                            break;
                        }
                        case AuthenticationState.Expired:
                        {
                            // The payload is null when the assigned context is not an
                            // ExpiredContext.
                            _eventService.Publish<object>(EventKey.UserLoggedOut,
                                (value as ExpiredContext)?.IsUserInitiatedLogout);
                            break;
                        }
                    }
                }
            }
        }

        public Session(IEventService eventService)
        {
            _eventService = eventService;
            SessionProcess = new Process();
            AuthenticatedContext = UnauthenticatedContext.Instance;
        }

        public void Clear()
        {
            SessionProcess = new Process();
            AuthenticatedContext = UnauthenticatedContext.Instance;
        }
    }
}
