/*
 * Builds the manual-entry driver licence screen. It starts from blank inputs through the base
 * constructor that takes a navigation mediator. Each of its four buttons is bound to a callback on
 * the edit step, so pressing a button runs the matching abstract method.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public class DriverLicenceDocumentManualViewModel : DriverLicenceDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }

        protected override string StepName { get; } = "document.driverlicence";

        public DriverLicenceDocumentManualViewModel(INavigationMediator navigationMediator, DriverLicenceDocumentManualEditStep step) : base(navigationMediator)
        {
            // The base constructor always creates the review banner, and this screen hides it. The
            // OCR screen leaves it as created.
            PageBanner.Visible = false;

            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies driver licence details");
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnBrowseClicked, "Help", CreateLocatorIdentifier("help.link"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp")} in browser");
            // Cancel is built and bound but starts hidden, so only Submit, Back and Help show
            // unless something later makes it visible.
            Cancel.Visible = false;
        }
    }
}
