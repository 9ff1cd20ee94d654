/*
 * Recoverable dead end shown when attempts run out. It displays the error, and its recovery action
 * completes the given state with Command.Back.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class MaxAttemptsReachedStep : Contract.Steps.Alerts.AlertStep
    {
        public MaxAttemptsReachedStep(BaseState state, INavigationMediator navigationMediator, PresentationError error)
        {
            // The lambda captures state, so completion happens only when the user triggers
            // recovery, not at construction.
            StepViewModel = new RecoverableDeadEndViewModel(navigationMediator, () => state.CompleteState(Command.Back), error);
        }
    }
}
