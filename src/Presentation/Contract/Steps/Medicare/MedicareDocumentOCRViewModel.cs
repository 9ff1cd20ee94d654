/*
 * Builds the Medicare screen shown after a scan. It copies an existing MedicareDocumentViewModel
 * through the base copy constructor and binds the callbacks of a MedicareDocumentOCREditStep to
 * four controls.
 */
namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    using pribeRel.Presentation.Contract.Controls;

    public class MedicareDocumentOCRViewModel : MedicareDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }

        public LabelledButtonControl ScanAgain { get; }

        public LabelledButtonControl Cancel { get; }

        public LabelledLinkButtonControl Help { get; }

        /// <summary>
        /// NavigationMediator, used below, is the one the base takes over from viewModel, since
        /// this constructor has no mediator parameter.
        /// </summary>
        public MedicareDocumentOCRViewModel(MedicareDocumentViewModel viewModel, MedicareDocumentOCREditStep step) : base(viewModel)
        {
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies Medicare card details");
            // Scan again calls OnBack, so going back to the scan is the step's back behaviour;
            // this screen has no separate Back control.
            ScanAgain = new LabelledButtonControl(NavigationMediator, step.OnBack, "Scan again", CreateLocatorIdentifier("scanagain"), "Scans Medicare card again");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnBrowseClicked, "Help", CreateLocatorIdentifier("help.link"), "Opens " + CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp") + " in browser");
        }
    }
}
