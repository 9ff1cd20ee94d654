/*
 * Onboarding step contract with next and close handlers, plus an enum of its screens in
 * declaration order.
 */
namespace pribeRel.Presentation.Contract.Steps.OnBoarding
{
    public interface IOnBoardingStep : IStep
    {
        void OnNextClicked();
        void OnCloseClicked();
    }

    public enum OnBoardingStepScreens
    {
        WhatIsPribeRel,
        BeforeYouStart,
        SignUpEmail,
        LoginSecurely
    }
}
