/*
 * Adds submit, back and help buttons to the ImmiCard form. Each button is wired to the matching
 * step handler and gets a locator id from CreateLocatorIdentifier.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.ImmiCard
{

    public class ImmiCardManualViewModel : ImmiCardViewModel
    {
        public LabelledButtonControl Submit { get; }

        public IconButtonControl Back { get; }

        public LabelledLinkButtonControl Help { get; }

        public ImmiCardManualViewModel(INavigationMediator navigationMediator, ImmiCardManualEditStep step) : base(navigationMediator)
        {
            // Submit shows the inherited NextButtonLabel, so changing that constant in
            // ImmiCardViewModel changes this button's text.
            Submit = new LabelledButtonControl(navigationMediator, step.OnSubmit, NextButtonLabel, CreateLocatorIdentifier("submit"), "Submit ImmiCard details");
            Back = new IconButtonControl(navigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            Help = new LabelledLinkButtonControl(navigationMediator, step.OnHelp, "Help", CreateLocatorIdentifier("help.link"), $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-help.example/verifyhelp")} in browser");
        }
    }
}
