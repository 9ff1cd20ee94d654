/*
 * Success screen shown after a document is verified. On Next it either asks the navigation
 * mediator to move forward from the parent step to a given return step or, with no return step,
 * tells the state to complete.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccessStep;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.DocumentIdentitySuccess
{
    public class DocumentIdentitySuccessStep : BaseStep<IState, DocumentIdentitySuccessViewModel>, IDocumentIdentitySuccessStep
    {
        /// <summary>
        /// ParentStep and NextStep form the forward transition; NextStep is set only by the
        /// four-argument constructor.
        /// </summary>
        protected readonly IStep ParentStep;
        protected IStep NextStep;
        
        private INavigationMediator _navigationMediator;

        public DocumentIdentitySuccessStep(BaseState state, INavigationMediator navigationMediator, IStep returnToStep, IStep parentStep) : this(state ,navigationMediator, parentStep)
        {
            NextStep = returnToStep;
        }

        public DocumentIdentitySuccessStep(BaseState state, INavigationMediator navigationMediator, IStep parentStep) : base(state)
        {
            ParentStep = parentStep;
            _navigationMediator = navigationMediator;

            StepViewModel = new DocumentIdentitySuccessViewModel(navigationMediator, this);
        }

        public DocumentIdentitySuccessStep(BaseState state) : base(state)
        {
        }

        public void OnNext()
        {
            // Example: built with a return step, Next runs a forward transition from ParentStep to
            // that step. Built without one, the state is cast to BaseState and completed; a state
            // of another type is skipped by the null-conditional call.
            if (NextStep != null)
            {
                _navigationMediator.TryNavigationAction(async () => new TransitionIntent(ParentStep, NextStep, Command.Forward));
            }
            else
            {
                (State as BaseState)?.CompleteState();
            }
        }
    }
}
