/*
 * Defines the onboarding carousel: four OnBoardingModel pages, a page indicator sized to them, and
 * Start now and Close buttons bound to an IOnBoardingStep. OnBoardingModel extends
 * HelpOverlayModel with the screen enum and hands the enum's ToString to the base as its name.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;

namespace pribeRel.Presentation.Contract.Steps.OnBoarding
{
    public class OnBoardingModel : HelpOverlayModel
    {
        public OnBoardingStepScreens Name { get; }

        /// <summary>
        /// Name keeps the typed enum value, while the base receives only its string form.
        /// </summary>
        public OnBoardingModel(OnBoardingStepScreens name, string title, string description, string rootLocatorIdentifier) : base(name.ToString(), title, description, rootLocatorIdentifier)
        {
            Name = name;
        }
    }

    public class OnBoardingViewModel : ApplicationViewModelBase
    {
        public LabelledButtonControl StartButton { get; }

        public OnBoardingModel[] Pages { get; }

        public PageControl PageIndicator { get; }

        public IconButtonControl CloseButton { get; }

        protected override string StepName => "registration.onboarding";

        public override string ScreenName => "Onboarding screen";

        public OnBoardingViewModel(INavigationMediator navigationMediator, IOnBoardingStep step) : base(navigationMediator)
        {
            // The array order is the page order. PageIndicator is built from Pages.Length after
            // this array, so adding or removing a page here keeps the indicator count in step.
            Pages = new[]
            {
                new OnBoardingModel(OnBoardingStepScreens.WhatIsPribeRel, "What is pribeRel?", "It's a secure, safe and easy way to prove who you are online.", LocatorIdPrefix),
                new OnBoardingModel(OnBoardingStepScreens.BeforeYouStart, "Get ready", "You need two identity documents. You can verify your face for added security and to access more online services.", LocatorIdPrefix),
                new OnBoardingModel(OnBoardingStepScreens.SignUpEmail, "pribeRel belongs to you", "Sign up with an email address where you have ongoing access.\r\nYou can only setup pribeRel using a single email address.", LocatorIdPrefix),
                new OnBoardingModel(OnBoardingStepScreens.LoginSecurely, "Login securely", "Get codes in the app to login anywhere, anytime and on any device.", LocatorIdPrefix),
            };

            // This locator joins LocatorIdPrefix directly instead of calling
            // CreateLocatorIdentifier like the other controls.
            StartButton = new LabelledButtonControl(navigationMediator, step.OnNextClicked, "Start now", $"{LocatorIdPrefix}startnow", "Begins registration");
            // The close button reuses the "back" locator suffix.
            CloseButton = new IconButtonControl(navigationMediator, step.OnCloseClicked, ButtonIconType.CloseIcon, CreateLocatorIdentifier("back"), "Close", "Closes screen");
            // Start now starts hidden; this class never shows it again.
            StartButton.Visible = false;
            PageIndicator = new PageControl(CreateLocatorIdentifier("pageindicator"), Pages.Length);
        }

        /// <summary>
        /// Nothing here is checked, so the screen always reports valid.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
