/*
 * Alert asking whether to resume linking, with its view model wired to two handlers on this step.
 * Continue starts linking through the LinkingContinuationState, and cancel abandons the process
 * instead of navigating back.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Linking
{
    public class LinkingContinuationStep : AlertStep
    {
        public LinkingContinuationState State { get; }

        public LinkingContinuationStep(LinkingContinuationState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new LinkingContinuationAlertViewModel(navigationMediator, OnContinue, OnCancel);
            State = state;
        }

        public void OnContinue()
        {
            State.BeginLinking();
        }

        public void OnCancel()
        {
            State.CancelProcess();
        }
    }
}
