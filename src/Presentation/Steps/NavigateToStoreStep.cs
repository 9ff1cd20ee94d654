/*
 * Step with no behaviour and no view model. StepViewModel stays null because nothing assigns an
 * EmptyViewModel, so ViewModel is null too.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Store;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class NavigateToStoreStep : BaseStep<BaseState, EmptyViewModel>, INavigateToStoreStep
    {
        public NavigateToStoreStep(BaseState state) : base(state)
        {
        }
    }
}
