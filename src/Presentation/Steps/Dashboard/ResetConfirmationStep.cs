/*
 * Confirmation alert for resetting. The view model gets OnConfirmReset and OnDismissAsync as
 * callbacks, which call the settings state's Reset or navigate back.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Settings;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class ResetConfirmationStep : AlertStep, IResetConfirmationStep
    {
        public SettingsState State { get; }

        public ResetConfirmationStep(SettingsState state, INavigationMediator navigationMediator)
        {
            State = state;

            StepViewModel = new ResetConfirmationViewModel(navigationMediator, OnConfirmReset, OnDismissAsync);
        }

        public void OnConfirmReset()
        {
            State.Reset();
        }

        /// <summary>
        /// Despite its name, this runs synchronously and only asks the state to navigate back.
        /// </summary>
        public void OnDismissAsync()
        {
            State.NavigateBack();
        }
    }
}
