/*
 * Drives the manual-entry screen for a change of name certificate in the linking flow. The
 * constructor builds the view model around the shared name-change context, and each user action is
 * forwarded to the LinkingState. Submission goes to the state only when the view model reports
 * valid input, and it passes along the same context the view model was built with.
 */
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Linking;

namespace pribeRel.Presentation.Steps.Linking
{
    public class ChangeOfNameCertificateDocumentManualEditActionableStep : ChangeOfNameCertificateDocumentManualEditStep, IActionableStep<LinkingState>
    {
        public LinkingState State { get; }

        public NameChangeContext LinkingContext { get; }


        public ChangeOfNameCertificateDocumentManualEditActionableStep(LinkingState state, INavigationMediator navigationMediator, NameChangeContext nameChangeContext)
        {
            StepViewModel = new ChangeOfNameCertificateDocumentManualViewModel(navigationMediator, this, nameChangeContext);
            State = state;
            LinkingContext = nameChangeContext;
        }

        public override void OnBack()
        { 
            State.NavigateBack();
        }

        public override void OnCancel()
        {
            State.OnCancel();
        }

        public override void OnHelpClicked()
        {
            State.LaunchUrl("https://www.help-portal.example/verifyhelp");
        }

        public override void OnSaveForLater()
        {
            State.OnSaveForLater();
        }

        public override void OnSubmit()
        {
            // Invalid input makes submit a no-op: nothing is sent and no navigation happens.
            if (ViewModel.IsValid())
            {
                State.SubmitChangeOfNameCertificateDocument(StepViewModel, LinkingContext);
            }
        }
    }
}
