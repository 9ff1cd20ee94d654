/*
 * Success alert shown when the photo verification succeeds. It has fixed title and body text and a
 * Continue button that runs the supplied action.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationPhotoVerifiedAlertViewModel : AlertViewModel
    {
        private const string TitleValue = "Photo verified";
        /// <summary>
        /// HTML body with an embedded link. The last base argument gives a text description of that
        /// same link, built with CommonLinks.LinkWithoutProtocol.
        /// </summary>
        private const string DescriptionValue = "We have successfully verified your photo against your photo ID.<br/><br/>Your photo will be deleted. Learn more about how we protect <a href=\"https://www.identity-help.example/verifymyphoto\">your privacy</a>.";
        private const string ContinueTitle = "Continue";

        public override AlertIconType IconType => AlertIconType.Success;

        public FacialVerificationPhotoVerifiedAlertViewModel(INavigationMediator navigationMediator, Action affirmative) :
            base(navigationMediator, TitleValue, affirmative, ContinueTitle, "continue", DescriptionValue, $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-help.example/verifymyphoto")} in browser")
        {
        }
    }
}
