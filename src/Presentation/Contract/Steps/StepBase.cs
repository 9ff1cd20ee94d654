/*
 * Step holding a typed view model, exposed untyped through IStep.ViewModel; RefreshViewModel does
 * nothing unless overridden.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public abstract class StepBase<T> : IStep
    where T : class, IViewModel
    {
        public T StepViewModel { get; protected set; }

        public IViewModel ViewModel => StepViewModel;

        public virtual void RefreshViewModel()
        {
        }
    }
}
