/*
 * Alert shown when the liveness check fails; the kind of error decides which view model the user
 * sees and which actions it offers.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerification
{
    public class FacialVerificationLivenessErrorAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationLivenessErrorAlertStep(FacialVerificationState state, INavigationMediator navigationMediator, LivenessErrorDetails livenessErrorDetails)
        {
            // State is assigned first because the cases below bind its methods as callbacks.
            State = state;
            
            // The two derived error types are tested first. A recoverable error gets retry
            // (RestartLiveness) and dashboard actions, and a non-recoverable error gets only the
            // dashboard action. Any other LivenessErrorDetails falls to the generic alert, also
            // with the dashboard action.
            switch (livenessErrorDetails)
            {
                case RecoverableLivenessErrorDetails recoverableError:
                    StepViewModel = new FacialVerificationRecoverableLivenessErrorAlertViewModel(navigationMediator, State.RestartLiveness, State.GoToDashboard, recoverableError);
                    break;
                case NonRecoverableLivenessErrorDetails nonRecoverableError:
                    StepViewModel = new FacialVerificationNonRecoverableLivenessErrorAlertViewModel(navigationMediator, State.GoToDashboard, nonRecoverableError);
                    break;
                default:
                    StepViewModel = new FacialVerificationLivenessErrorAlertViewModel(navigationMediator, State.GoToDashboard, livenessErrorDetails);
                    break;
            }
        }
    }
}
