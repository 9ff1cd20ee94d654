/*
 * Warning-icon alert for a liveness failure. It shows the details' title, error code and
 * description, with one Try again button that runs the supplied tryAgain action.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationLivenessFailureWarningAlertViewModel : AlertViewModel
    {
        private const string ActionButtonTitle = "Try again";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationLivenessFailureWarningAlertViewModel(INavigationMediator navigationMediator, Action tryAgain, LivenessFailureWarningDetails failureDetails) :
            base(navigationMediator, failureDetails.Title, failureDetails.ErrorCode, tryAgain, ActionButtonTitle, "tryagain", failureDetails.Description)
        {
        }
    }
}
