/*
 * Adds the action buttons for the manual marriage certificate form to its base view model. The
 * constructor builds each button and binds it to the matching handler of the given step, so the
 * step must be supplied before the view model exists.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public class MarriageCertificateDocumentManualViewModel : MarriageCertificateDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }
        public LabelledButtonControl SaveForLater { get; }

        /// <summary>
        /// The base constructor takes the mediator and name context; the step is used here only for
        /// its handler methods.
        /// </summary>
        public MarriageCertificateDocumentManualViewModel(INavigationMediator navigationMediator,
            MarriageCertificateDocumentManualEditStep step, NameChangeContext nameChangeContext) : base(
            navigationMediator, nameChangeContext)
        {
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit",
                CreateLocatorIdentifier("submit"), "Verifies marriage certificate details");
            // Unlike the change of name form, Back here uses the dismiss icon, while keeping the
            // back locator and labels.
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.DismissIcon,
                CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel",
                CreateLocatorIdentifier("cancel"), "Cancels");
            // Help is a link button whose description shows the help address without its protocol.
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnHelp, "Help",
                CreateLocatorIdentifier("help.link"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp")} in browser");
            SaveForLater = new LabelledButtonControl(NavigationMediator, step.OnSaveForLater, "Save for later",
                CreateLocatorIdentifier("saveforlater"), "Saves for later");
        }
    }
}
