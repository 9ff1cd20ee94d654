/*
 * Review screen for Medicare details held in a MedicareDocumentOCRResultModel. Valid input goes
 * through the state's review submission, edit passes the current view model to
 * EditMedicareDetailsAsync, and cancel returns to the dashboard.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Medicare
{
    public class MedicareDocumentReviewActionableStep : MedicareDocumentReviewStep, IActionableStep<MedicareState>
    {
        public MedicareState State { get; }

        public MedicareDocumentReviewActionableStep(MedicareState state, MedicareDocumentOCRResultModel viewModel)
        {
            StepViewModel = new MedicareDocumentReviewViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // An invalid model blocks the review submission, but edit has no such check and always
            // reaches the state.
            if (ViewModel.IsValid())
            {
                State.ReviewSubmitMedicareDetailsAsync(StepViewModel);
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
            State.EditMedicareDetailsAsync(StepViewModel);
        }

    }
}
