/*
 * Alert shown for a recoverable error, whose single next action hands the typed view model to
 * RecoverableDeadEndState.Continue.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class RecoverableDeadEndErrorStep : AlertStep, IRecoverableDeadEndStep
    {
        public RecoverableDeadEndState State { get; }

        /// <summary>
        /// Hides the base property with the concrete type; the as cast yields null if the base
        /// holds any other view model type.
        /// </summary>
        public new RecoverableDeadEndViewModel StepViewModel => base.StepViewModel as RecoverableDeadEndViewModel;

        public RecoverableDeadEndErrorStep(RecoverableDeadEndState state, Contract.INavigationMediator navigationMediator,
            Contract.PresentationError error)
        {
            State = state;
            base.StepViewModel = new RecoverableDeadEndViewModel(
                navigationMediator,
                OnNext,
                error
            );
        }

        public void OnNext()
        {
            State.Continue(StepViewModel);
        }
    }
}
