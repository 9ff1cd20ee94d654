/*
 * Manual-entry screen for a marriage certificate in the linking flow. The view model shares the
 * name-change context, and each action is handed to LinkingState. Help calls the state's OnHelp
 * rather than opening a fixed address.
 */
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Linking;

namespace pribeRel.Presentation.Steps.Linking
{
    public class MarriageCertificateDocumentManualEditActionableStep : MarriageCertificateDocumentManualEditStep, IActionableStep<LinkingState>
    {
        public LinkingState State { get; }

        public NameChangeContext LinkingContext { get; }

        public MarriageCertificateDocumentManualEditActionableStep(LinkingState state, INavigationMediator navigationMediator, NameChangeContext nameChangeContext)
        {
            StepViewModel = new MarriageCertificateDocumentManualViewModel(navigationMediator, this, nameChangeContext);
            State = state;
            LinkingContext = nameChangeContext;
        }

        public override void OnSubmit()
        {
            // Submission requires valid input, and the stored context goes with the view model, so
            // the state receives the same context the view model was built with.
            if (ViewModel.IsValid())
            {
                State.SubmitMarriageCertificateDocument(StepViewModel, LinkingContext);
            }
        }

        public override void OnSaveForLater()
        {
            State.OnSaveForLater();
        }

        public override void OnCancel()
        {
            State.OnCancel();
        }

        public override void OnBack()
        {
            State.NavigateBack();
        }
        
        public override void OnHelp()
        {
            State.OnHelp();
        }        
    }
}
