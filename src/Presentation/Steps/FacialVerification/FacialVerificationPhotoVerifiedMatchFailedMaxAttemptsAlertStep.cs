/*
 * Alert for a failed photo match once attempts are used up. It has a single continue action, which
 * calls the state's max-attempts cancellation instead of offering a retry.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerification
{
    public class FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertStep(FacialVerificationState state, INavigationMediator navigationMediator, string title, string description, string code)
        {
            // Only one callback is passed here, so no retry action is wired to this alert.
            StepViewModel = new FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertViewModel(navigationMediator, OnContinue, title, description, code);
            State = state;
        }

        public void OnContinue()
        {
            State.CancelOnMaxAttemptsFacialVerification();
        }
    }
}
