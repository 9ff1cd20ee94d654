/*
 * Alert built from an UpdateEmailState whose only action is the state's NavigateBack, bound at
 * construction; the step keeps no reference to the state itself.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class ResendVerificationCodeStep : AlertStep
    {
        public ResendVerificationCodeStep(UpdateEmailState state, Contract.INavigationMediator navigationMediator)
        {
            StepViewModel = new ResendVerificationCodeViewModel(navigationMediator, state.NavigateBack);
        }
    }
}
