/*
 * Dashboard step for a DefaultDashboardState that reuses all base behaviour except identity
 * updates.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class DefaultDashboardActionableStep : BaseDashboardActionableStep
    {
        public DefaultDashboardActionableStep(DefaultDashboardState state, INavigationMediator navigationMediator, IApplication application) : base(state, navigationMediator, application)
        {
        }
        /// <summary>
        /// Empty override: identity updates are ignored, so the view model keeps the name and
        /// strength it was built with until RefreshViewModel runs again.
        /// </summary>
        public override void Update(string firstName, IdentityProofingInformation authStrength, bool hasSystemIdentity)
        {
        }
    }
}
