/*
 * Edit screen for Medicare details read by scanning, whose view model is built from the
 * MedicareDocumentViewModel passed in. Submission matches the manual step, but back uses the
 * state's OCR-specific back navigation.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Medicare
{
    public class MedicareDocumentOCREditActionableStep : MedicareDocumentOCREditStep, IActionableStep<MedicareState>
    {
        public MedicareState State { get; }

        public MedicareDocumentOCREditActionableStep(MedicareState state, MedicareDocumentViewModel viewModel)
        {
            StepViewModel = new MedicareDocumentOCRViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Only valid input reaches SubmitMedicareDetailsAsync, which is the same method the
            // manual-entry step calls.
            if (ViewModel.IsValid())
            {
                State.SubmitMedicareDetailsAsync(StepViewModel);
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
