/*
 * Settings screen step. The view model is built with the biometric type, whether biometrics are on
 * and whether updates are allowed. Each action is forwarded to SettingsState, which handles going
 * to the dashboard, logout, reset and password change.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Settings;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class SettingsStep : BaseStep<SettingsState, SettingsViewModel>, ISettingsStep
    {
        public SettingsStep(SettingsState state, INavigationMediator navigationMediator, BiometricType biometricType, bool isBiometricsEnabled, bool allowUpdates) : base(state)
        {
            StepViewModel = new SettingsViewModel(navigationMediator, this, biometricType, isBiometricsEnabled, allowUpdates);
        }

        public void OnDashboard()
        {
            State.GoToDashboard();
        }

        public void OnLogout()
        {
            State.GoToLogout();
        }
        public void OnReset()
        { 
            State.GoToReset();
        }
        public void OnChangePassword()
        {
            State.GoToChangePassword();
        }

        public void OnBiometrics()
        {
            // Passes the toggle's selected value, read from the view model when the action fires,
            // to the state.
            State.SetBiometrics(StepViewModel.Biometrics.Selected.Value);
        }

        public void OnTermsOfUse()
        {
            State.LaunchUrl(StepViewModel.TermsOfUse.Url.Value);
        }

        public void OnPrivacy()
        {
            State.LaunchUrl(StepViewModel.Privacy.Url.Value);            
        }
    }
}
