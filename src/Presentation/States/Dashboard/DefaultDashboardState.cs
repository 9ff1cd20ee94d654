/*
 * Restricted dashboard state. It forbids setting updates, uses the default actionable step,
 * reports no documents, and reports identity proofing strength only as Locked or Unknown. It
 * passes the same dependencies to BaseDashboardState as DashboardState does.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Steps.Dashboard;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Event.Contract;

namespace pribeRel.Presentation.States.Dashboard
{
    public class DefaultDashboardState : BaseDashboardState
    {
        public DefaultDashboardState(IStateContext stateContext,
            IRulesEngine rulesEngine, IProcessInformation processInformation, IDependencyService dependencyService, 
            IEventService eventService, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent, ILinkingProcessDocumentCreator linkingProcessDocumentCreator, 
            IVariationsComponent variationsComponent) : base(stateContext, 
            rulesEngine ,  processInformation, dependencyService, 
            eventService, deviceRegistrationComponent, localCredentialComponent, logShipperComponent, linkingProcessDocumentCreator, variationsComponent)
        {
        }

        protected override bool AllowSettingUpdates()
        {
            return false;
        }

        protected override IStep GetDashboardStep()
        {
            return new DefaultDashboardActionableStep(this, StateContext.NavigationMediator, StateContext.Application);
        }

        public override IdentityProofingInformation GetAuthStrength()
        {
            // Returns Locked only while the process has not started; any other process state gives
            // Unknown.
            if (GetProcessState() == ProcessState.NotStarted)
            {
                return IdentityProofingInformation.Locked;
            }

            return IdentityProofingInformation.Unknown;
        }

        public override IEnumerable<IDocument> GetDocuments(IStep step)
        {
            // Returns an empty sequence for whatever step is passed, so this dashboard lists no
            // documents.
            return Enumerable.Empty<IDocument>();

        }
    }
}
