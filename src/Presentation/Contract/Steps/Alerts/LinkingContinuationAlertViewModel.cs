/*
 * Models the information alert shown when the user's names differ, offering Continue and Cancel
 * with the locator keys continue and cancel. It uses the base overload with an Action in third
 * place, so there is no error code. Its content description names the same help link that the HTML
 * description's anchor uses.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class LinkingContinuationAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";
        private const string CancelTitle = "Cancel";

        private const string TitleValue = "Your name is different";

        private const string DescriptionValue = "You will need another document to prove a link between your names.<br/><br/>" +
                                              "<a href=\"https://www.identity-app.example/yourname\">I need help confirming my name</a>";

        public override AlertIconType IconType => AlertIconType.Information;

        public LinkingContinuationAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative) : base(navigationMediator, TitleValue, affirmative, OkTitle, "continue", negative, CancelTitle, "cancel", DescriptionValue,
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/yourname")} in browser")
        {
        }
    }
}
