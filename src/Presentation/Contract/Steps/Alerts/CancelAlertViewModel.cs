/*
 * Models the confirmation alert warning that a document will need verifying again. It has Continue
 * and Back buttons with fixed locator keys and an HTML description containing a help link. Its
 * content description is built with CommonLinks.LinkWithoutProtocol from that same link.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class CancelAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";
        private const string CancelTitle = "Back";

        private const string TitleValue = "Are you sure?";

        private const string DescriptionValue = "If you continue, you will need to verify this document again.<br/><br/>" +
                                              "<a href=\"https://www.identity-app.example/yourname\">I need help confirming my name</a>";

        public override AlertIconType IconType => AlertIconType.Information;

        /// <summary>
        /// Ten arguments with an Action in third place resolve to the two-button base overload,
        /// which has no error code.
        /// </summary>
        public CancelAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative) : base(navigationMediator, TitleValue, affirmative, OkTitle, "continue", negative, CancelTitle, "back", DescriptionValue,
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/yourname")} in browser")
        {
        }
    }
}
