/*
 * Base for documents that take their screen name from the step showing them.
 */
using pribeRel.Presentation.Contract.Steps.AccountDetails;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public abstract class StepAccessibleDocument : LocatorDocument
    {
        private readonly IStep _step;

        public override string ScreenName => GetScreenNameByStep();

        protected StepAccessibleDocument(IStep step)
        {
            _step = step;
        }

        /// <summary>
        /// Evaluated on every read of ScreenName: DashboardStep gives dashboard,
        /// IAccountDetailsStep gives myidentity, any other step its runtime type name; a null step
        /// throws NullReferenceException.
        /// </summary>
        private string GetScreenNameByStep()
        {
            switch (_step)
            {
                case DashboardStep _:
                    return "dashboard";
                case IAccountDetailsStep _:
                    return "myidentity";
                default:
                    return _step.GetType().Name;
            }
        }
    }
}
