/*
 * Alert confirming the facial verification photo was verified; its Continue sends the
 * FacialVerificationState to the dashboard.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerification
{
    public class FacialVerificationPhotoVerifiedAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationPhotoVerifiedAlertStep(
            FacialVerificationState state,
            INavigationMediator navigationMediator
        )
        {
            State = state;

            // OnContinue is passed as a callback, so the move to the dashboard happens only when
            // the user continues, not when the alert is created.
            StepViewModel = new FacialVerificationPhotoVerifiedAlertViewModel(
                navigationMediator,
                OnContinue
            );
        }

        public void OnContinue()
        {
            State.GoToDashboard();
        }
    }
}
