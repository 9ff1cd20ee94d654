/*
 * Warning alert whose title, code and description come from a PageMessage. The affirmative action
 * is labelled "Try again" with locator "tryagain", and the negative one "Cancel" with locator
 * "cancel".
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.ChangeEmail.Alerts
{
    public class NewEmailExistAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Try again";
        private const string CancelTitle = "Cancel";

        public override AlertIconType IconType => AlertIconType.Warning;

        public NewEmailExistAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative, PageMessage message)
            : base(navigationMediator, message.Title, message.Code, affirmative, OkTitle, "tryagain", negative, CancelTitle, "cancel", message.Description)
        {
        }
    }
}
