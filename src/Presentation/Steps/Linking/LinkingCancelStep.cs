/*
 * Cancel-confirmation alert for the linking flow. The alert view model gets this step's two
 * handlers, so confirming ends the whole process through the state, while declining only returns
 * to the previous screen.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Linking
{
    public class LinkingCancelStep : AlertStep
    {
        public LinkingState State { get; }

        public LinkingCancelStep(LinkingState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new CancelAlertViewModel(navigationMediator, OnContinueCancel, OnCancelCancel);
            State = state;
        }

        public void OnContinueCancel()
        {
            State.CancelProcess();
        }

        public void OnCancelCancel()
        {
            State.NavigateBack();
        }
    }
}
