/*
 * Alert step for an expired credential. Its only action is the state's ResetDeviceApplication,
 * passed in as a callback; the step does not keep the AuthenticateState itself.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.ExpiredCredential;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class ExpiredCredentialStep : Contract.Steps.Alerts.AlertStep
    {
        public ExpiredCredentialStep(AuthenticateState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new ExpiredCredentialAlertViewModel(navigationMediator, state.ResetDeviceApplication);
        }
    }
}
