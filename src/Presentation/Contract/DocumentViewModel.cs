/*
 * Form view model base for document screens: subclasses supply Title, and both constructors pass
 * the navigation mediator, and optionally the inputs, straight to FormViewModel.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract
{
    public abstract class DocumentViewModel : FormViewModel
    {
        public abstract string Title { get; }

        protected DocumentViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
        }

        protected DocumentViewModel(INavigationMediator navigationMediator, IEnumerable<IInput> inputs)
            : base(navigationMediator, inputs)
        {
        }
    }
}
