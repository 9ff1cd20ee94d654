/*
 * Adds the action buttons for the manual change of name certificate form on top of the shared form
 * view model. Each button is built in the constructor and bound to one handler of the given step,
 * so pressing it calls into the step.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public class ChangeOfNameCertificateDocumentManualViewModel : ChangeOfNameCertificateDocumentViewModel
    {
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }
        public LabelledButtonControl SaveForLater { get; }
        public LabelledButtonControl Submit { get; }

        /// <summary>
        /// Same value as the base class's StepName, so this type and its base report one step name.
        /// </summary>
        protected override string StepName => "document.changeofnamecertificate";

        /// <summary>
        /// The base constructor runs first, so the summary, state picker and inputs already exist
        /// before these buttons are added.
        /// </summary>
        public ChangeOfNameCertificateDocumentManualViewModel(INavigationMediator navigationMediator,
            ChangeOfNameCertificateDocumentManualEditStep step, NameChangeContext nameChangeContext) : base(
            navigationMediator, nameChangeContext)
        {
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel",
                CreateLocatorIdentifier("cancel"), "Cancels");
            Help = new LabelledLinkButtonControl(NavigationMediator, step.OnHelpClicked, "Help",
                CreateLocatorIdentifier("help.link"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp")} in browser");
            SaveForLater = new LabelledButtonControl(NavigationMediator, step.OnSaveForLater, "Save for later",
                CreateLocatorIdentifier("saveforlater"), "Saves for later");
            // Submit calls step.OnSubmit; the base OnFailedSubmissionAttempt clears only the
            // consent input, leaving the other entries for the next try.
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit",
                CreateLocatorIdentifier("submit"), "Verifies Change of name details");
        }
    }
}
