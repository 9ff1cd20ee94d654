/*
 * Models a single-button warning alert whose title, description and error code come from the
 * caller. The base rejects a blank code, title or description, and the second button stays a
 * hidden placeholder.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class FacialVerificationPhotoVerifiedErrorAlertViewModel : AlertViewModel
    {
        private const string AffirmativeButtonText = "Continue";
        private const string AffirmativeButtonLocatorId = "continue";

        public override AlertIconType IconType => AlertIconType.Warning;

        public FacialVerificationPhotoVerifiedErrorAlertViewModel(INavigationMediator navigationMediator, Action affirmative, string title, string description, string code)
            : base(navigationMediator, title, code, affirmative, AffirmativeButtonText, AffirmativeButtonLocatorId, description)
        {
        }
    }
}
