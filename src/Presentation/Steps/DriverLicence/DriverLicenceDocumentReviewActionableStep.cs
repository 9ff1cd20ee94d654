/*
 * Review screen for scanned driver licence results. Its view model wraps the OCR result model,
 * submit sends it to the state's review submission, and edit hands the same view model to the
 * state to open editing.
 */
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.DriverLicence
{
    public class DriverLicenceDocumentReviewActionableStep : DriverLicenceDocumentReviewStep, IActionableStep<DriverLicenceState>
    {
        public DriverLicenceState State { get; }

        public DriverLicenceDocumentReviewActionableStep(DriverLicenceState state, DriverLicenceDocumentOCRResultModel viewModel)
        {
            StepViewModel = new DriverLicenceDocumentReviewViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Only valid data reaches ReviewSubmitDriverLicenceDetailsAsync; Edit forwards the
            // view model without this check.
            if (ViewModel.IsValid())
            {
                State.ReviewSubmitDriverLicenceDetailsAsync(StepViewModel);
            }
        }

        public override void OnCancel()
        {
            State.GoToDashboard();
        }
        public override void OnBack()
        {
            State.NavigateBack();
        }
        public override void OnEdit()
        {
            State.EditDriverLicenceDetailsAsync(StepViewModel);
        }
    }
}
