/*
 * Popup about identity strength on a dashboard state, where Continue dismisses the popup.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Alerts
{
    public class IdentityStrengthMessagePopupActionableStep : IdentityStrengthMessagePopupStep
    {
        public BaseDashboardState State { get; }

        public IdentityStrengthMessagePopupActionableStep(
            BaseDashboardState state,
            INavigationMediator navigationMediator
        )
        {
            // The view model receives this step itself rather than a callback; OnContinue is
            // overridden below to dismiss the popup through the dashboard state.
            StepViewModel = new IdentityStrengthMessagePopupViewModel(
                navigationMediator,
                this
            );

            State = state;
        }

        public override void OnContinue()
        {
            State.DismissPopup();
        }
    }
}
