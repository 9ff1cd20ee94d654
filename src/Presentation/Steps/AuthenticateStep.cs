/*
 * Authentication step offering biometric login, password login and a password reset. Both login
 * paths hand the whole view model to AuthenticateState; the password path first requires IsValid,
 * and biometric login does not. Alerts come from the state's system messages and are rebuilt after
 * each dismissal.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class AuthenticateStep : BaseStep<AuthenticateState, AuthenticateViewModel>, IAuthenticateStep
    {
        public AuthenticateStep(AuthenticateState state, INavigationMediator navigationMediator, bool useBiometrics, PasswordStatus passwordStatus) : base(state)
        {
            StepViewModel = new AuthenticateViewModel(navigationMediator, this, useBiometrics, passwordStatus);
            SetViewModelAlerts(State.GetSystemMessages());
        }
        
        public void LoginWithBiometry()
        {
            State.OnBiometricAuthenticationAsync(StepViewModel);
        }

        public void LoginWithPassword()
        {
            // Only password input is validated here; a failed check leaves the state untouched.
            if (ViewModel.IsValid())
            {
                State.OnPasswordAuthenticationAsync(StepViewModel);
            }
        }

        public void ResetPassword()
        {
            State.OnForgottenPasswordAsync();
        }
        
        private void OnDismissAlert(DismissableAlertModel alert)
        {
            State.OnDismissAlert(alert);
            // The dismissal goes to the state first, then the shown alerts are rebuilt from its
            // updated messages.
            SetViewModelAlerts(State.GetSystemMessages());
        }

        private void SetViewModelAlerts(IEnumerable<DismissableAlertModel> alerts)
        {
            StepViewModel.SetAlerts(alerts, OnDismissAlert);
        }
    }
}
