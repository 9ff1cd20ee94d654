/*
 * Review screen for passport details held in a PassportDocumentOCRResultModel. Valid input goes
 * through the state's review submission, edit passes the current view model to
 * EditPassportDetailsAsync, and cancel returns to the dashboard.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Passport
{
    public class PassportDocumentReviewActionableStep : PassportDocumentReviewStep, IActionableStep<PassportState>
    {
        public PassportState State { get; }

        public PassportDocumentReviewActionableStep(PassportState state, PassportDocumentOCRResultModel viewModel)
        {
            StepViewModel = new PassportDocumentReviewViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // An invalid model blocks the review submission, but edit has no such check and always
            // reaches the state.
            if (ViewModel.IsValid())
            {
                State.ReviewSubmitPassportDetailsAsync(StepViewModel);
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
            State.EditPassportDetailsAsync(StepViewModel);
        }

    }
}
