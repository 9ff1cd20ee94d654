/*
 * Alert that shows a title, description and code for a facial verification photo error; its only
 * action, Continue, cancels facial verification on the owning FacialVerificationState.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Alerts
{
    public class FacialVerificationPhotoVerifiedErrorAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationPhotoVerifiedErrorAlertStep(
            FacialVerificationState state,
            INavigationMediator navigationMediator,
            string title,
            string description,
            string code
        )
        {
            // The view model gets OnContinue as a callback, so the state is reached only when the
            // user continues.
            StepViewModel = new FacialVerificationPhotoVerifiedErrorAlertViewModel(
                navigationMediator,
                OnContinue,
                title,
                description,
                code
            );

            State = state;
        }

        public void OnContinue()
        {
            State.CancelFacialVerification();
        }
    }
}
