/*
 * Warning alert for a liveness error with a single Continue button. The title, error code, body
 * and link description all come from the LivenessErrorDetails passed in, and the supplied action
 * runs on Continue.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationLivenessErrorAlertViewModel : AlertViewModel
    {
        private const string ContinueTitle = "Continue";
        /// <summary>
        /// Locator id for the Continue button, kept lower-case and apart from its visible label.
        /// </summary>
        private const string ContinueLocatorIdTitle = "continue";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationLivenessErrorAlertViewModel(INavigationMediator navigationMediator, Action affirmative, LivenessErrorDetails livenessErrorDetails) :
            base(navigationMediator, livenessErrorDetails.Title, livenessErrorDetails.ErrorCode, affirmative, ContinueTitle, ContinueLocatorIdTitle, livenessErrorDetails.Content, livenessErrorDetails.ContentDescription)
        {
        }
    }
}
