/*
 * Builds the Medicare review screen from an existing view model. It binds five controls to a
 * MedicareDocumentReviewStep and checks every input except consent before submitting.
 */
using System.Linq;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public class MedicareDocumentReviewViewModel:MedicareDocumentViewModel
    {
        public LabelledButtonControl Submit { get; }

        public LabelledButtonControl ScanAgain { get; }

        public IconButtonControl Back { get; }

        public LabelledButtonControl Cancel { get; }

        public LabelledButtonControl Edit { get; }

        /// <summary>
        /// Gives this screen its own step name, while the OCR and manual screens keep the inherited
        /// one.
        /// </summary>
        protected override string StepName => "document.medicare.review";

        public MedicareDocumentReviewViewModel(MedicareDocumentViewModel viewModel,MedicareDocumentReviewStep step) : base(viewModel)
        {
            Submit = new LabelledButtonControl(NavigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies Medicare card details");
            // ScanAgain and Back both call OnBack, so the two controls lead to the same step
            // behaviour.
            ScanAgain = new LabelledButtonControl(NavigationMediator, step.OnBack, "Scan again", CreateLocatorIdentifier("scanagain"), "Scans Medicare card again");
            Back = new IconButtonControl(NavigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            Cancel = new LabelledButtonControl(NavigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            Edit = new LabelledButtonControl(NavigationMediator, step.OnEdit, "Edit", CreateLocatorIdentifier("edit"), "Edits Medicare card details");
        }

        /// <summary>
        /// Runs IsValid on each non-consent input and passes in the result so far. With three
        /// inputs where the second fails, the third still runs as IsValid(false) and the method
        /// returns false. Date of birth is included here, unlike MedicareDocumentOCRResultModel.
        /// </summary>
        public bool IsReviewValid()
        {
            var isValid = true;

            foreach (var input in Inputs.Where(input => input.MetaData != InputMetaData.Consent))
            {
                var inputValid = input.IsValid(isValid);
                isValid &= inputValid;
            }

            return isValid;
        }
    }
}
