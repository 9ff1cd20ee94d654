/*
 * Terminal error step. It shows a PresentationError through a DeadEndViewModel that receives the
 * mediator and the error but not this step, so the step offers no actions of its own.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DeadEnd;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class DeadEndStep : BaseStep<DeadEndState, DeadEndViewModel>, IDeadEndStep
    {
        public DeadEndStep(DeadEndState state, INavigationMediator navigationMediator, PresentationError error) : base(state)
        {
            StepViewModel = new DeadEndViewModel(navigationMediator, error);
        }
    }
}
