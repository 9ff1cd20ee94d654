/*
 * Warning alert for a liveness error the user can retry. Try again runs affirmative and Do this
 * later runs negative. The title, code, body and link description come from the recoverable
 * details. Each button gets its own lower-case locator id next to its label.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationRecoverableLivenessErrorAlertViewModel : AlertViewModel
    {
        private const string DoThisLaterTitle = "Do this later";
        private const string TryAgainTitle = "Try again";
        private const string TryAgainButtonLocatorIdTitle = "tryagain";
        private const string DoThisLaterButtonLocatorIdTitle = "dothislater";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationRecoverableLivenessErrorAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative, RecoverableLivenessErrorDetails recoverableLivenessErrorDetails) :
            base(navigationMediator, recoverableLivenessErrorDetails.Title, recoverableLivenessErrorDetails.ErrorCode, affirmative, TryAgainTitle, TryAgainButtonLocatorIdTitle, negative, DoThisLaterTitle, DoThisLaterButtonLocatorIdTitle, recoverableLivenessErrorDetails.Content, recoverableLivenessErrorDetails.ContentDescription)
        {
        }
    }
}
