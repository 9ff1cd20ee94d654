/*
 * Alert for a failed liveness check whose view model depends on the kind of failure details, with
 * Continue restarting liveness on the FacialVerificationState.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerification
{
    public class FacialVerificationLivenessFailureAlertStep : AlertStep
    {
        public FacialVerificationState State { get; }

        public FacialVerificationLivenessFailureAlertStep(
            FacialVerificationState state,
            INavigationMediator navigationMediator,
            LivenessFailureDetails livenessFailureDetails
        )
        {
            // Warning details get the warning view model and info details the info one; details of
            // any other type, or null, match neither branch, and no view model is assigned here.
            if (livenessFailureDetails is LivenessFailureWarningDetails failureWarningDetails)
            {
                StepViewModel = new FacialVerificationLivenessFailureWarningAlertViewModel(
                    navigationMediator,
                    OnContinue,
                    failureWarningDetails
                );
            }
            else if (livenessFailureDetails is LivenessFailureInfoDetails infoWarningDetails)
            {
                StepViewModel = new FacialVerificationLivenessFailureInfoAlertViewModel(
                    navigationMediator,
                    OnContinue,
                    infoWarningDetails
                );
            }

            State = state;
        }

        public void OnContinue()
        {
            State.RestartLiveness();
        }
    }
}
