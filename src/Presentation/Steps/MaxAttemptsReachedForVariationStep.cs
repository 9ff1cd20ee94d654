/*
 * Max-attempts alert for the email update flow. It replaces the view model set by the base
 * constructor, so recovery navigates to the UpdateEmailState entry instead of completing with
 * Back.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class MaxAttemptsReachedForVariationStep : MaxAttemptsReachedStep
    {
        public MaxAttemptsReachedForVariationStep(UpdateEmailState state, INavigationMediator navigationMediator, PresentationError error) : base(state, navigationMediator, error)
        {
            StepViewModel = new RecoverableDeadEndViewModel(navigationMediator, state.NavigateToEntry, error);
        }
    }
}
