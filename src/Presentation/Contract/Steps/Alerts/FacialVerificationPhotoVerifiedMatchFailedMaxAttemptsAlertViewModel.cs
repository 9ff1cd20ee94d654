/*
 * Models a warning alert with a title, description and required error code supplied by the caller,
 * plus one Continue button. It is built the same way as the photo-verified error alert and differs
 * only in type.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertViewModel : AlertViewModel
    {
        private const string AffirmativeButtonText = "Continue";
        private const string AffirmativeButtonLocatorId = "continue";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertViewModel(INavigationMediator navigationMediator, Action affirmative, string title, string description, string code)
            : base(navigationMediator, title, code, affirmative, AffirmativeButtonText, AffirmativeButtonLocatorId, description)
        {
        }
    }
}
