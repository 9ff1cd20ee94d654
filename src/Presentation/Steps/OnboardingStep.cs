/*
 * Onboarding step backed by AccountSetupState, the same state type as the account setup step. Next
 * moves on to the terms and conditions and Close navigates back, and neither action runs
 * validation.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.OnBoarding;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class OnBoardingStep : BaseStep<AccountSetupState, OnBoardingViewModel>, IOnBoardingStep
    {
        public OnBoardingStep(AccountSetupState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new OnBoardingViewModel(navigationMediator, this);
        }
        
        public void OnNextClicked()
        {
            State.ShowTermsAndConditionsAsync();
        }
        
        public void OnCloseClicked()
        {
            State.NavigateBack();
        }
    }
}
