/*
 * Warning alert with one "Continue" button, locator "continue", that runs the affirmative action.
 * The title, code and description are taken from the given PageMessage.
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.ChangeEmail.Alerts
{
    public class UpdateEmailAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";

        public override AlertIconType IconType => AlertIconType.Warning;

        public UpdateEmailAlertViewModel(INavigationMediator navigationMediator, Action affirmative, PageMessage message)
            : base(navigationMediator, message.Title, message.Code, affirmative, OkTitle, "continue", message.Description)
        {
        }
    }
}
