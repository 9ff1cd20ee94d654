/*
 * A settings link row titled "Notifications". The caller supplies the tap handler, the target URL
 * and the locator root, all passed to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class NotificationsStepSectionLinkItem : StepSectionLinkItem
    {
        public NotificationsStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
             : base(navigationMediator, onTapped, "Notifications", url, rootLocatorIdentifier)
        { }
    }
}
