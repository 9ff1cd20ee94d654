/*
 * Common base for steps. It pairs a state of type S with a view model of type T, lets subclasses
 * assign the view model in their constructors, and exposes it as IViewModel for IStep.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public abstract class BaseStep<S,T> : IStep 
    where S : class, IState 
    where T : class, IViewModel
    {
        public T StepViewModel { get; protected set; }
        protected S State { get; }

        public IViewModel ViewModel => StepViewModel;

        protected BaseStep(S state)
        {
            State = state;
        }

        public virtual void RefreshViewModel()
        {
        }
    }
}
