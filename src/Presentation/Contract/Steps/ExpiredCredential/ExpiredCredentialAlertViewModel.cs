/*
 * Shows a warning alert saying the credential expired from inactivity and identity must be
 * re-verified. Its single Continue action runs the affirmative delegate supplied by the caller.
 * The title, description and icon are fixed here, and the base alert receives them.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.ExpiredCredential
{
    public class ExpiredCredentialAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";
        private const string TitleValue = "Expired pribeRel";
        private const string DescriptionValue =
            "Your pribeRel has expired due to inactivity.<br/>For security purposes you will need to re-verify your identity.";

        public ExpiredCredentialAlertViewModel(INavigationMediator navigationMediator, Action affirmative) : 
            base(navigationMediator,
                 TitleValue,
                 affirmative,
                 OkTitle,
                 "continue",
                 DescriptionValue)
        {
        }

        public override AlertIconType IconType => AlertIconType.Warning;
    }
}
