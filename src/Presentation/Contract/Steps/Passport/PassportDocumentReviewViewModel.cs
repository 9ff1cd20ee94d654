/*
 * The review screen where scanned passport details are checked before submitting. The constructor
 * passes an existing PassportDocumentViewModel to the base constructor, then wires five buttons to
 * four step handlers. Both Scan again and Back call OnBack. IsReviewValid combines the validity of
 * every input except the consent input.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps.Passport
{
    public abstract class PassportDocumentReviewStep : StepBase<PassportDocumentReviewViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnEdit();
    }

    public class PassportDocumentReviewViewModel : PassportDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public LabelledButtonControl ScanAgain { get; }
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledButtonControl Edit { get; }

        protected override string StepName => "document.australianpassport.review";

        public PassportDocumentReviewViewModel(PassportDocumentViewModel viewModel, PassportDocumentReviewStep step)
            : base(viewModel)
        {
            Submit = new LabelledButtonControl(
                NavigationMediator,
                step.OnSubmit,
                "Submit",
                CreateLocatorIdentifier("submit"),
                "Verifies passport details");
            // Shares step.OnBack with the Back button, so both buttons reach the same handler.
            ScanAgain = new LabelledButtonControl(
                NavigationMediator,
                step.OnBack,
                "Scan again",
                CreateLocatorIdentifier("scanagain"),
                "Scans passport again");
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
            Edit = new LabelledButtonControl(
                NavigationMediator,
                step.OnEdit,
                "Edit",
                CreateLocatorIdentifier("edit"),
                "Edits passport details");
        }

        /// <summary>
        /// Calls IsValid on every non-consent input and ANDs the results, passing in the running
        /// result so far. The loop does not stop at the first failure, so every input is still
        /// called. For inputs that report valid, invalid, valid, the third gets false and the
        /// method returns false. With no inputs it returns true.
        /// </summary>
        public bool IsReviewValid()
        {
            var isValid = true;
            // Inputs whose MetaData is Consent are left out of the review check.
            foreach (var input in Inputs.Where(input => input.MetaData != InputMetaData.Consent))
            {
                var validity = input.IsValid(isValid);
                isValid &= validity;
            }

            return isValid;
        }
    }
}
