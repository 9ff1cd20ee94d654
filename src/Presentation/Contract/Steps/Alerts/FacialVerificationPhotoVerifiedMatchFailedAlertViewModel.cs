/*
 * Models a warning alert with a title, description and error code supplied by the caller, offering
 * Try again and Cancel. It resolves to the base overload taking a code and a negative action. That
 * overload requires a non-blank code and replaces the hidden second-button placeholder with
 * Cancel.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class FacialVerificationPhotoVerifiedMatchFailedAlertViewModel : AlertViewModel
    {
        private const string AffirmativeButtonText = "Try again";
        private const string AffirmativeButtonLocatorId = "tryagain";
        private const string NegativeButtonText = "Cancel";
        private const string NegativeeButtonLocatorId = "cancel";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationPhotoVerifiedMatchFailedAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative, string title, string description, string code)
            : base(navigationMediator, title, code, affirmative, AffirmativeButtonText, AffirmativeButtonLocatorId, negative, NegativeButtonText, NegativeeButtonLocatorId, description)
        {
        }
    }
}
