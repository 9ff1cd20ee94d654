/*
 * Information alert asking the user to confirm declining the terms. The first action, labelled
 * "Decline" with locator "decline", runs onDecline; the second, "Back" with locator "back", runs
 * onBack. The title and description are fixed text.
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.TermsAndConditionsConfirm
{
    public class TermsAndConditionsConfirmViewModel : AlertViewModel
    {
        private const string DeclineTitle = "Decline";
        private const string BackTitle = "Back";

        private const string TitleValue = "Are you sure?";

        private const string DescriptionValue = "If you decline the terms of use you cannot create a pribeRel.";

        public override AlertIconType IconType => AlertIconType.Information;

        public TermsAndConditionsConfirmViewModel(INavigationMediator navigationMediator, Action onDecline, Action onBack)
            : base(navigationMediator, TitleValue, onDecline, DeclineTitle, "decline", onBack, BackTitle, "back", DescriptionValue)
        {
        }
    }
}
