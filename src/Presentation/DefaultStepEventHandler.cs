/*
 * Reports that a step takes server events only when it is a DashboardStep; a null step yields
 * false.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace pribeRel.Presentation
{
    public class DefaultStepEventHandler : IStepEventHandler
    {
        public bool StepHandlesEvents(IStep step)
        {
            return (step is DashboardStep);
        }
    }
}
