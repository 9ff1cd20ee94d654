/*
 * Drives the manual-entry screen for a citizenship certificate. Back and submit are forwarded to a
 * CitizenshipCertificateState, and help opens a fixed page through the state's URL launcher. The
 * view model is created before State is assigned, so its constructor receives only the mediator
 * and this step.
 */
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.CitizenshipCertificate;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.CitizenshipCertificate
{
    public class CitizenshipCertificateDocumentManualEditActionableStep : CitizenshipCertificateDocumentManualEditStep, IActionableStep<CitizenshipCertificateState>
    {
        public CitizenshipCertificateState State { get; }

        public CitizenshipCertificateDocumentManualEditActionableStep(CitizenshipCertificateState state, INavigationMediator navigationMediator)
        {
            StepViewModel = new CitizenshipCertificateDocumentManualViewModel(navigationMediator, this);
            State = state;
        }
        public override void OnBack()
        {
            State.NavigateBack();
        }

        public override void OnHelp()
        {
            State.LaunchUrl("https://www.priberel.gov.au/verifyhelp");
        }

        public override void OnSubmit()
        {
            // Invalid input blocks the submit call; the state receives the same view model
            // instance the screen edits.
            if (ViewModel.IsValid())
            {
                State.SubmitCitizenshipCertificateAsync(StepViewModel);
            }
        }
    }
}
