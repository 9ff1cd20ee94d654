/*
 * Browse step with no behaviour of its own: it pairs a BaseState with a BrowseViewModel that the
 * caller supplies rather than one built here.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract.Steps.Browse;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class BrowseStep : BaseStep<BaseState, BrowseViewModel>, IBrowseStep
    {
        public BrowseStep(BaseState state, BrowseViewModel stepViewModel) : base(state)
        {
            StepViewModel = stepViewModel;
        }
    }
}
