/*
 * View model for the terms of use screen. It shows a heading and a description, links to the given
 * terms page and the common privacy page, and Accept and Decline buttons that call the step's
 * OnAccept and OnReject. Version is only stored here for callers to read. The screen has no
 * inputs, so IsValid always returns true.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.TermsAndConditions
{
    public class TermsAndConditionsViewModel : ApplicationViewModelBase
    {
        private const string HeadingText = "Terms of use";
        private const string DescriptionText = "To create a pribeRel you need to read and accept the terms of use and the privacy notice.";

        public override string ScreenName => "Terms of use screen";

        protected override string StepName => "registration.termsofuse";

        public string Version { get; }

        public LabelControl TermsOfUseHeadingLabel { get; }
        public LabelControl TermsOfUseDescription { get; }
        public HTMLLinkLabelControl TermsAndConditionsLink { get; }
        public HTMLLinkLabelControl PrivacyLink { get; }
        public LabelledButtonControl AcceptButton { get; }
        public LabelledButtonControl DeclineButton { get; }

        public TermsAndConditionsViewModel(INavigationMediator navigationMediator, ITermsAndConditionsStep step, bool showDeclineButton, string link, string version)
            : base(navigationMediator)
        {
            Version = version;

            // Each control's locator is built by CreateLocatorIdentifier from a short key such as
            // "heading".
            TermsOfUseHeadingLabel = new LabelControl(HeadingText, CreateLocatorIdentifier("heading"));
            TermsOfUseDescription = new LabelControl(DescriptionText, CreateLocatorIdentifier("description"));
            TermsAndConditionsLink = new HTMLLinkLabelControl("Terms of use", link, CreateLocatorIdentifier("termsofuse"));
            PrivacyLink = new HTMLLinkLabelControl("Privacy notice", CommonLinks.Privacy, CreateLocatorIdentifier("privacynotice"));

            AcceptButton = new LabelledButtonControl(
                navigationMediator,
                step.OnAccept,
                "Accept",
                CreateLocatorIdentifier("accept"),
                "Accepts terms of use");

            DeclineButton = new LabelledButtonControl(
                navigationMediator,
                step.OnReject,
                "Decline",
                CreateLocatorIdentifier("decline"),
                "Declines terms of use");
            // Decline is built either way; only its visibility follows showDeclineButton.
            DeclineButton.Visible = showDeclineButton;
        }

        public override bool IsValid()
        {
            return true;
        }
    }
}
