/*
 * Models the information alert for confirming a name later, with Continue and Back buttons. The
 * fixed title and three-part HTML description go to the base overload that takes an affirmative
 * and a negative action but no code. The error code label therefore stays a hidden placeholder,
 * while Back replaces the hidden second button. The content description names the anchor's link.
 */
using pribeRel.Presentation.Contract.Controls;
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class SaveForLaterAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";
        private const string CancelTitle = "Back";

        private const string TitleValue = "Save for later";

        private const string DescriptionValue = "Confirm your name later when you have the certificate with you.<br/><br/>" +
                                              "You can also prove your identity with another document that matches your pribeRel name.<br/><br/>" +
                                              "<a href=\"https://www.identity-app.example/yourname\">I need help confirming my name</a>";

        public override AlertIconType IconType => AlertIconType.Information;

        public SaveForLaterAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative) : base(navigationMediator, TitleValue, affirmative, OkTitle, "continue", negative, CancelTitle, "back", DescriptionValue,
            $"Opens { CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/yourname")} in browser")
        {
        }
    }
}
