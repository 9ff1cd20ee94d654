using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps.Passport
{
    /// <summary>
    /// Handlers for the OCR result screen. OnBack serves the "Scan again" button, because this
    /// screen has no back icon.
    /// </summary>
    public abstract class PassportDocumentOCREditStep : StepBase<PassportDocumentOCRViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnBrowseClicked();
    }

    public class PassportDocumentOCRResultModel : PassportDocumentViewModel
    {
        public PassportDocumentOCRResultModel(INavigationMediator navigationMediator)
            : base(navigationMediator)
        { }

        /// <summary>
        /// Validates every input except consent. The loop does not stop at the first failure, so
        /// every input runs IsValid and receives the result so far; any input after a failure
        /// receives false. With no such inputs the result is true.
        /// </summary>
        public bool IsReviewValid()
        {
            var isValid = true;
            foreach (var input in Inputs.Where(input => input.MetaData != InputMetaData.Consent))
            {
                var validity = input.IsValid(isValid);
                isValid &= validity;
            }

            return isValid;
        }
    }

    public class PassportDocumentOCRViewModel : PassportDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public LabelledButtonControl ScanAgain { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledLinkButtonControl Help { get; }

        protected override string StepName => "document.australianpassport";

        /// <summary>
        /// Built from an existing passport view model rather than from a navigation mediator,
        /// unlike the manual screen.
        /// </summary>
        public PassportDocumentOCRViewModel(PassportDocumentViewModel viewModel, PassportDocumentOCREditStep step)
            : base(viewModel)
        {
            Submit = new LabelledButtonControl(
                NavigationMediator,
                step.OnSubmit,
                "Submit",
                CreateLocatorIdentifier("submit"),
                "Verifies passport details");
            // Scan again is wired to OnBack, since there is no separate scan handler.
            ScanAgain = new LabelledButtonControl(
                NavigationMediator,
                step.OnBack,
                "Scan again",
                CreateLocatorIdentifier("scanagain"),
                "Scans passport again");
            Cancel = new LabelledButtonControl(
                NavigationMediator,
                step.OnCancel,
                "Cancel",
                CreateLocatorIdentifier("cancel"),
                "Cancels");

            Help = new LabelledLinkButtonControl(
                NavigationMediator,
                step.OnBrowseClicked,
                "Help",
                CreateLocatorIdentifier("help.link"),
                "Opens " + CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/verifyhelp") + " in browser");
        }
    }
}
