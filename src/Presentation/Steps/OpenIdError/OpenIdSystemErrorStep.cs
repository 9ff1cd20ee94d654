/*
 * Alert for an OpenID system error whose only action is the given state's Logout, bound when the
 * step is built and not stored on the step.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.OpenId;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.OpenIdError
{
    public class OpenIdSystemErrorStep : AlertStep
    {
        public OpenIdSystemErrorStep(BaseState state, Contract.INavigationMediator navigationMediator)
        {
            StepViewModel = new OpenIdSystemErrorViewModel(navigationMediator, state.Logout);
        }
    }
}
