/*
 * Confirmation alert for logging out. The view model receives Confirm and Dismiss as callbacks, so
 * confirming calls the settings state's Logout and dismissing navigates back; neither action
 * checks anything before forwarding.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Settings;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class LogoutConfirmationStep : AlertStep, ILogoutConfirmationStep
    {
        public SettingsState State { get; }

        public LogoutConfirmationStep(SettingsState state, INavigationMediator navigationMediator)
        {
            State = state;
            StepViewModel = new LogoutConfirmationViewModel(navigationMediator, Confirm, Dismiss);
        }

        public void Confirm()
        {
            State.Logout();
        }

        public void Dismiss()
        {
            State.NavigateBack();        
        }
    }
}
