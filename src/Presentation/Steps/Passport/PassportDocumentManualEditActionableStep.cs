/*
 * Manual-entry screen for passport details that forwards user actions to PassportState. Cancel
 * leaves for the dashboard rather than stepping back, back returns one screen, and the browse
 * action opens help through the state.
 */
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Passport
{
    public class PassportDocumentManualEditActionableStep : PassportDocumentManualEditStep, IActionableStep<PassportState>
    {
        public PassportState State { get; }

        public PassportDocumentManualEditActionableStep(PassportState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new PassportDocumentManualViewModel(navigationMediator, this);
            State = state;
        }

        public override void OnSubmit()
        {
            // Invalid input leaves the screen as it is; the submit call is made only once the view
            // model validates.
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
            State.NavigateBack();
        }

        public override void OnBrowseClicked()
        {
            State.OnHelp();
        }

    }
}
