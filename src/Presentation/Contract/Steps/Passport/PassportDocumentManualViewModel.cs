/*
 * The manual passport entry screen. A PassportDocumentManualEditStep subclass supplies four
 * handlers, and the view model wires each one into a control, so a tap on Submit, Back, Cancel or
 * the Help link reaches the step. The page banner and the Cancel button are hidden, so the screen
 * shows Submit, Back and a Help link that opens the help site. Each control gets its locator
 * identifier from CreateLocatorIdentifier with its own suffix.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Passport
{
    /// <summary>
    /// Step base tied to the manual view model; subclasses give the handlers that the view model's
    /// controls call.
    /// </summary>
    public abstract class PassportDocumentManualEditStep : StepBase<PassportDocumentManualViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnBrowseClicked();
    }

    public class PassportDocumentManualViewModel : PassportDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }

        protected override string StepName => "document.australianpassport";

        public PassportDocumentManualViewModel(INavigationMediator navigationMediator, PassportDocumentManualEditStep step)
            : base(navigationMediator)
        {
            PageBanner.Visible = false;

            Submit = new LabelledButtonControl(
                NavigationMediator,
                step.OnSubmit,
                "Submit",
                CreateLocatorIdentifier("submit"),
                "Verifies passport details");
            Back = new IconButtonControl(
                NavigationMediator,
                step.OnBack,
                ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"),
                "Back",
                "Returns back");

            Cancel = new LabelledButtonControl(
                NavigationMediator,
                step.OnCancel,
                "Cancel",
                CreateLocatorIdentifier("cancel"),
                "Cancels");

            // The description text embeds the help address as returned by
            // CommonLinks.LinkWithoutProtocol; the tap itself goes to step.OnBrowseClicked.
            Help = new LabelledLinkButtonControl(
                NavigationMediator,
                step.OnBrowseClicked,
                "Help",
                CreateLocatorIdentifier("help.link"),
                "Opens " + CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/verifyhelp") + " in browser");

            // Cancel is still built and wired to step.OnCancel, but it is hidden once construction
            // ends.
            Cancel.Visible = false;
        }
    }
}
