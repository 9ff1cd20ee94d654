/*
 * View model for the three-page tutorial, where each page has a key, a title, text and a locator
 * prefix. The page indicator, Done, Help and Back controls call back into the step. IsNextVisible
 * tells whether an index is the last page, and IsValid always returns true because there are no
 * inputs.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;

namespace pribeRel.Presentation.Contract.Steps.Tutorial
{
    public class TutorialViewModel : ApplicationViewModelBase
    {
        public LabelControl ScreenBar { get; }

        public HelpOverlayModel[] Pages { get; }

        public PageControl PageIndicatorIcon { get; }

        public LabelledButtonControl DoneButton { get; }

        public LabelledLinkButtonControl HelpButton { get; }

        public IconButtonControl BackButton { get; }

        protected override string StepName => "tutorial";

        public override string ScreenName => "How to use pribeRel screen";

        public TutorialViewModel(INavigationMediator navigationMediator, ITutorialStep step) : base(navigationMediator)
        {
            // The page indicator takes its count from this array, so adding a page here needs no
            // other change to the indicator.
            Pages = new[]
            {
                new HelpOverlayModel("tutorial_step1", "Choose pribeRel", "When you login to an online service, choose pribeRel and enter your email address.", CreateLocatorIdentifier("step1.")),
                new HelpOverlayModel("tutorial_step2", "Open the app", "Open pribeRel on your device and login with your password or biometrics.", CreateLocatorIdentifier("step2.")),
                new HelpOverlayModel("tutorial_step3", "Accept the request", "Match or enter the code shown by the online service and accept the login request.", CreateLocatorIdentifier("step3.")),
            };

            ScreenBar = new LabelControl("How to use pribeRel", CreateLocatorIdentifier("title"));
            PageIndicatorIcon = new PageControl(CreateLocatorIdentifier("pageindicator"), Pages.Length);
            DoneButton = new LabelledButtonControl(navigationMediator, step.OnDoneClicked, "Done", CreateLocatorIdentifier("done"), "Closes tutorial");
            // The description names the help link without its protocol, as built by
            // CommonLinks.LinkWithoutProtocol.
            HelpButton = new LabelledLinkButtonControl(navigationMediator, step.OnNeedHelp, "Help", CreateLocatorIdentifier("help.link"), $"Opens {CommonLinks.LinkWithoutProtocol("https://www.help-portal.example/help")} in browser");
            BackButton = new IconButtonControl(navigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
        }

        /// <summary>
        /// True only for the last index. With three pages, 2 gives true and 0 or 1 give false.
        /// </summary>
        public bool IsNextVisible(int index)
        {
            return index == Pages.Length - 1;
        }

        public override bool IsValid()
        {
            return true;
        }
    }
}
