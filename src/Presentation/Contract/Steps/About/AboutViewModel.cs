/*
 * Builds the About screen's content: a title bar, a close button and one section holding five
 * tappable items and a version label. Each tappable item is wired to a callback on the IAboutStep
 * passed in, so taps are handed back to that step. Each control gets a locator identifier built by
 * CreateLocatorIdentifier from a short key. The screen takes no input, so IsValid returns true and
 * Reset does nothing.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class AboutViewModel : ApplicationViewModelBase
    {
        public readonly StepSectionLinkItem About;
        public readonly StepSectionItem Tutorial;
        public readonly StepSectionLinkItem SupportedServices;
        public readonly StepSectionLinkItem Feedback;
        public readonly StepSectionLinkItem Help;
        public readonly StepSectionLabelItem Version;

        public override bool IsValid() => true;

        public override void Reset()
        {
        }

        protected override string StepName => "about";

        public IEnumerable<StepSection> AboutSectionList { get; private set; }
        public LabelControl ScreenBar { get; }
        public IconButtonControl BackButton { get; }

        public AboutViewModel(INavigationMediator navigationMediator, IAboutStep step, string currentVersion) : base(navigationMediator)
        {
            ScreenBar = new LabelControl("About", CreateLocatorIdentifier("title"));

            About = new AboutPribeRelStepSectionLinkItem(navigationMediator, step.OnAbout, "https://www.identity-portal.example/", CreateLocatorIdentifier("whatispriberel"));
            // Tutorial is an action item with no URL, unlike the four link items around it.
            Tutorial = new TutorialStepSectionActionItem(navigationMediator, step.OnShowTutorial, CreateLocatorIdentifier("howtousepriberel"));
            SupportedServices = new SupportedServicesStepSectionLinkItem(navigationMediator, step.OnSupportedServices, "https://www.identity-portal.example/supportedservices", CreateLocatorIdentifier("supportedservices"));
            Feedback = new GiveFeedbackStepSectionLinkItem(navigationMediator, step.OnFeedback, "https://www.identity-portal.example/feedback", CreateLocatorIdentifier("telluswhatyouthink"));
            Help = new HelpStepSectionLinkItem(navigationMediator, step.OnHelp, "https://www.identity-portal.example/help",  CreateLocatorIdentifier("help"));
            Version = new AppVersionStepSectionLabelItem(currentVersion, StepSectionLabelLayout.Horizontal, CreateLocatorIdentifier("version"));

            
            // All six items go into one StepSection in this order, so AboutSectionList holds
            // exactly one section.
            var firstListItems = new List<StepSection> { new StepSection()
            {
                ItemList = new StepSectionItem[] { About, Tutorial, SupportedServices, Feedback, Help, Version }
            } };

            AboutSectionList = firstListItems;
            
            // The close button uses the dismiss icon and hands control back through
            // step.OnDashboard.
            BackButton = new IconButtonControl(navigationMediator, step.OnDashboard, ButtonIconType.DismissIcon, CreateLocatorIdentifier("back"), "Close", "Closes screen");
        }
    }
}
