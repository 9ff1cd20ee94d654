/*
 * Alert for a failed photo match that still allows another try. Continuing restarts the liveness
 * check and cancelling ends facial verification, both through FacialVerificationState.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerification
{
    public class FacialVerificationPhotoVerifiedMatchFailedAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationPhotoVerifiedMatchFailedAlertStep(FacialVerificationState state, INavigationMediator navigationMediator, string title, string description, string code)
        {
            // Title, description and code come from the caller and are handed to the view model
            // unchanged.
            StepViewModel = new FacialVerificationPhotoVerifiedMatchFailedAlertViewModel(navigationMediator, OnContinue, OnCancel, title, description, code);
            State = state;
        }

        public void OnContinue()
        {
            State.RestartLiveness();
        }
        
        public void OnCancel()
        {
            State.CancelFacialVerification();
        }
    }
}
