/*
 * Manual-entry screen for a driver licence. Valid input is submitted through DriverLicenceState,
 * cancel returns to the dashboard, back navigates back, and the browse action opens the state's
 * help.
 */
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.DriverLicence
{
    public class DriverLicenceDocumentManualEditActionableStep : DriverLicenceDocumentManualEditStep, IActionableStep<DriverLicenceState>
    {
        public DriverLicenceState State { get; }

        public DriverLicenceDocumentManualEditActionableStep(DriverLicenceState state, INavigationMediator navigationMediator)
        {
            // The view model is created before State is assigned, so it receives only the mediator
            // and this step.
            StepViewModel = new DriverLicenceDocumentManualViewModel(navigationMediator, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Validation gates submission; with invalid input nothing is sent to the state.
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
            State.NavigateBack();
        }
        public override void OnBrowseClicked()
        {
            State.OnHelp();
        }
    }
}
