/*
 * Save-for-later confirmation alert in the linking flow. Continuing leaves for the dashboard
 * through the state, while cancelling returns to the screen the user came from.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Linking
{
    public class LinkingSaveForLaterStep : AlertStep
    {
        public LinkingState State { get; }

        public LinkingSaveForLaterStep(LinkingState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new SaveForLaterAlertViewModel(navigationMediator, OnContinue, OnCancel);
            State = state;
        }

        public void OnContinue()
        {
            State.GoToDashboard();
        }

        public void OnCancel()
        {
            State.NavigateBack();
        }
    }
}
