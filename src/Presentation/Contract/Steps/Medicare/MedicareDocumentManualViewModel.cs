/*
 * Builds the manual-entry Medicare screen by binding each callback of a
 * MedicareDocumentManualEditStep to a control whose locator comes from CreateLocatorIdentifier.
 * The step must not be null, because its methods are turned into delegates here.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public class MedicareDocumentManualViewModel : MedicareDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }

        public IconButtonControl Back { get; }

        public LabelledButtonControl Cancel { get; }

        public LabelledLinkButtonControl Help { get; }

        public MedicareDocumentManualViewModel(INavigationMediator navigationMediator, MedicareDocumentManualEditStep step) : base(navigationMediator)
        {
            // PageBanner comes from the base class, and this manual screen hides it; the OCR and
            // review screens leave it as it is.
            PageBanner.Visible = false;

            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies Medicare card details");
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnBrowseClicked, "Help", CreateLocatorIdentifier("help.link"), "Opens " + CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp") + " in browser");
            
            // Cancel is built and bound like the other buttons but starts hidden, so only Submit,
            // Back and Help show until something sets Visible again.
            Cancel.Visible = false;
        }
    }
}
