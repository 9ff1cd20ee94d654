/*
 * Manual-entry screen for Medicare card details that forwards user actions to MedicareState.
 * Cancel leaves for the dashboard rather than stepping back, back returns one screen, and the
 * browse action opens help through the state.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Medicare
{
    public class MedicareDocumentManualEditActionableStep : MedicareDocumentManualEditStep, IActionableStep<MedicareState>
    {
        public MedicareState State { get; }

        public MedicareDocumentManualEditActionableStep(MedicareState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new MedicareDocumentManualViewModel(navigationMediator, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Invalid input leaves the screen as it is; the submit call is made only once the view
            // model validates.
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
            State.NavigateBack();
        }

        public override void OnBrowseClicked()
        {
            State.OnHelp();
        }

    }
}
