/*
 * Alert shown to a user who already has an account, wiring the view model's two actions to the
 * AccountSetupState: Continue opens the terms and conditions and Cancel navigates back.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.AccountSetup;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Alerts
{
    public class ExistingUserAlertStep : AlertStep
    {
        public AccountSetupState State { get; }

        public ExistingUserAlertStep(
            AccountSetupState state,
            INavigationMediator navigationMediator
        )
        {
            StepViewModel = new ExistingUserAlertViewModel(
                navigationMediator,
                OnContinue,
                OnCancel
            );

            State = state;
        }

        public void OnContinue()
        {
            State.ShowTermsAndConditionsAsync();
        }

        public void OnCancel()
        {
            State.NavigateBack();
        }
    }
}
