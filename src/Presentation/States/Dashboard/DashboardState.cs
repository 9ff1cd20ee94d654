/*
 * Dashboard state that permits setting updates and presents the actionable dashboard step.
 * Everything else, including every dependency, goes to BaseDashboardState; this class only
 * supplies the two overrides.
 */
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Steps.Dashboard;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Event.Contract;

namespace pribeRel.Presentation.States.Dashboard
{
    public class DashboardState : BaseDashboardState
    {
        public DashboardState(IStateContext stateContext, IRulesEngine rulesEngine, 
            IProcessInformation processInformation, IDependencyService dependencyService, 
            IEventService eventService, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent, ILinkingProcessDocumentCreator linkingProcessDocumentCreator, IVariationsComponent variationComponent) : base(stateContext, 
                rulesEngine ,  processInformation, dependencyService, 
                eventService, deviceRegistrationComponent, localCredentialComponent, logShipperComponent, linkingProcessDocumentCreator, variationComponent)
        {
        }

        /// <summary>
        /// Returning true lets the base allow setting updates. DefaultDashboardState returns false
        /// here.
        /// </summary>
        protected override bool AllowSettingUpdates()
        {
            return true;
        }

        /// <summary>
        /// Each call builds a new step bound to this state and to the context's navigation mediator
        /// and application.
        /// </summary>
        protected override IStep GetDashboardStep()
        {
            return new DashboardActionableStep(this, StateContext.NavigationMediator, StateContext.Application);
        }
    }
}
