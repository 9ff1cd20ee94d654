/*
 * Alert for a liveness failure the user can correct. It shows the details' title and description
 * with a Try again button, and unlike the warning variant it passes no error code and no icon
 * override.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationLivenessFailureInfoAlertViewModel : AlertViewModel
    {
        private const string ActionButtonTitle = "Try again";

        public FacialVerificationLivenessFailureInfoAlertViewModel(INavigationMediator navigationMediator, Action tryAgain, LivenessFailureInfoDetails failureDetails) : base(navigationMediator, failureDetails.Title, tryAgain, ActionButtonTitle, "tryagain", failureDetails.Description)
        {
        }
    }
}
