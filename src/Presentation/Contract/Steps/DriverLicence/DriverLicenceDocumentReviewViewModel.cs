/*
 * Builds the review screen for licence details by copying an OCR result model, and checks those
 * details before submission. Scan again and the back icon both call the step's OnBack, so they
 * trigger the same callback.
 */
using System.Linq;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public class DriverLicenceDocumentReviewViewModel : DriverLicenceDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }
        public LabelledButtonControl ScanAgain { get; }
        public IconButtonControl Back { get; }
        public LabelledButtonControl Cancel { get; }
        public LabelledButtonControl Edit { get; }

        protected override string StepName { get; } = "document.driverlicence.review";

        public DriverLicenceDocumentReviewViewModel(DriverLicenceDocumentOCRResultModel viewModel, DriverLicenceDocumentReviewStep step) : base(viewModel)
        {
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies driver licence details");
            ScanAgain = new LabelledButtonControl(NavigationMediator, step.OnBack, "Scan again", CreateLocatorIdentifier("scanagain"), "Scans driver licence again");
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Edit = new LabelledButtonControl(NavigationMediator, step.OnEdit, "Edit", CreateLocatorIdentifier("edit"), "Edits driver licence details");
        }

        /// <summary>
        /// Checks every input except consent and ANDs the results. Each input's IsValid is still
        /// called after an earlier one fails, and the result so far is passed in. For example, if
        /// the number is valid, the given name is invalid and the rest are valid, the result is
        /// false, and all six inputs are checked.
        /// </summary>
        public bool IsReviewValid()
        {
            var isValid = true;
            var inputs = Inputs.Where(input => input.MetaData != InputMetaData.Consent);

            foreach (var input in inputs)
            {
                var inputValid = input.IsValid(isValid);
                isValid &= inputValid;
            }

            return isValid;
        }
    }
}
