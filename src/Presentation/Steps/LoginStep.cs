/*
 * Login entry step. It reads the biometric preference and the password status from its view model
 * and passes them to AuthenticateState.OnLogin. Alerts work as in the other authentication steps:
 * the messages come from the state and are rebuilt after each dismissal.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class LoginStep : BaseStep<AuthenticateState, LoginViewModel>, ILoginStep
    {
        public LoginStep(AuthenticateState state, INavigationMediator navigationMediator, LoginContext context) : base(state)
        {
            StepViewModel = new LoginViewModel(navigationMediator, this, context);
            // This runs after StepViewModel is assigned; swapping the two lines would dereference
            // null.
            SetViewModelAlerts(State.GetSystemMessages());
        }
        
        public void OnLogin()
        {
            State.OnLogin(StepViewModel.UseBiometrics, StepViewModel.PasswordStatus);
        }
        
        private void OnDismissAlert(DismissableAlertModel alert)
        {
            State.OnDismissAlert(alert);
            // The list is read again after the state handles the dismissal, so the view matches
            // the state's remaining messages.
            SetViewModelAlerts(State.GetSystemMessages());
        }

        private void SetViewModelAlerts(IEnumerable<DismissableAlertModel> alerts)
        {
            StepViewModel.SetAlerts(alerts, OnDismissAlert);
        }
    }
}
