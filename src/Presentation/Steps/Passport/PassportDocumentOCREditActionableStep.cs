/*
 * Edit screen for passport details read by scanning, whose view model is built from the
 * PassportDocumentViewModel passed in. Submission matches the manual step, but back uses the
 * state's OCR-specific back navigation.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Passport
{
    public class PassportDocumentOCREditActionableStep : PassportDocumentOCREditStep, IActionableStep<PassportState>
    {
        public PassportState State { get; }

        public PassportDocumentOCREditActionableStep(PassportState state, PassportDocumentViewModel viewModel)
        {
            StepViewModel = new PassportDocumentOCRViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Only valid input reaches SubmitPassportDetailsAsync, which is the same method the
            // manual-entry step calls.
            if (ViewModel.IsValid())
            {
                State.SubmitPassportDetailsAsync(StepViewModel);
            }
        }

        public override void OnCancel()
        {
            State.GoToDashboard();
        }

        public override void OnBack()
        {
            State.NavigateBackFromOCR();
        }

        public override void OnBrowseClicked()
        {
            State.OnHelp();
        }

    }
}
