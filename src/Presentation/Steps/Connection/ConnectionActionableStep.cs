/*
 * Ties the connectivity alert screen to the connectivity service: dismissing the alert is handed
 * straight to the IConnectivity held by this step.
 */
using pribeRel.Presentation.Contract.Steps.Connection;
using pribeRel.Services.Connectivity.Contract;

namespace pribeRel.Presentation.Steps.Connection
{
    public class ConnectionActionableStep : ConnectionStep
    {
        private readonly IConnectivity _connectivity;

        public ConnectionActionableStep(IConnectivity connectivity)
        {
            _connectivity = connectivity;
            StepViewModel = new ConnectionViewModel(this);
        }

        public override void Dismiss()
        {
            _connectivity.OnDismissAlert();
        }
    }
}
