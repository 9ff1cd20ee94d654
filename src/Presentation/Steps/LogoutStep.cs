/*
 * Logout notice step. It shows why the session ended and, when the user chooses to log in again,
 * completes LogoutState.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Logout;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class LogoutStep : Contract.Steps.Alerts.AlertStep, ILogoutStep
    {
        public LogoutState State { get; }

        public LogoutStep(LogoutState state, INavigationMediator navigationMediator, Business.Contract.Common.Session.ISession session)
        {
            State = state;
            // The expiry reason is taken from the session's authenticated context, viewed as an
            // ExpiredContext.
            StepViewModel = new LogoutViewModel(navigationMediator, OnLogin, (session.AuthenticatedContext as Business.Contract.Common.Session.ExpiredContext).ExpiryReason);
        }
        
        public void OnLogin()
        {
            State.CompleteState();
        }
    }
}
