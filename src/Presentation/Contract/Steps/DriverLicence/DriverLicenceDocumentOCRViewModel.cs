/*
 * Builds the OCR driver licence screen from an existing driver licence view model. Field values
 * carry over through the base copy constructor, while consent starts unticked. Its buttons forward
 * to the OCR edit step.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public class DriverLicenceDocumentOCRViewModel : DriverLicenceDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public LabelledButtonControl ScanAgain { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }

        protected override string StepName { get; } = "document.driverlicence";

        public DriverLicenceDocumentOCRViewModel(DriverLicenceDocumentViewModel viewModel, DriverLicenceDocumentOCREditStep step) :
            base(viewModel)
        {
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies driver licence details");
            // Scan again reuses the step's OnBack callback; this screen has no separate back icon.
            ScanAgain = new LabelledButtonControl(NavigationMediator, step.OnBack, "Scan again", CreateLocatorIdentifier("scanagain"), "Scans driver licence again");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnBrowseClicked, "Help", CreateLocatorIdentifier("help.link"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp")} in browser");
        }
    }
}
