/*
 * Edit screen for driver licence details after a scan. Its view model is built from an existing
 * DriverLicenceDocumentViewModel, and valid input goes through the same state submission method as
 * manual entry. Cancel returns to the dashboard and browse opens help.
 */
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.DriverLicence
{
    public class DriverLicenceDocumentOCREditActionableStep : DriverLicenceDocumentOCREditStep, IActionableStep<DriverLicenceState>
    {
        public DriverLicenceState State { get; }

        public DriverLicenceDocumentOCREditActionableStep(DriverLicenceState state, DriverLicenceDocumentViewModel viewModel)
        {
            StepViewModel = new DriverLicenceDocumentOCRViewModel(viewModel, this);
            State = state;
        }

        public override void OnSubmit()
        {
            if (ViewModel.IsValid())
            {
                State.SubmitDriverLicenceDetailsAsync(StepViewModel);
            }
        }

        public override void OnCancel()
        {
            State.GoToDashboard();
        }
        public override void OnBack()
        {
            // Back uses the OCR-specific navigation on the state rather than the plain
            // NavigateBack used by the manual screen.
            State.NavigateBackFromOCR();
        }
        public override void OnBrowseClicked()
        {
            State.OnHelp();
        }
    }
}
