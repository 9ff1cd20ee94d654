/*
 * A settings action row with the fixed label "Logout". The caller supplies the tap handler, the
 * locator id and the enabled state.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class LogoutStepSectionActionItem : StepSectionActionItem
    {
        public LogoutStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId, bool enabled)
            : base(navigationMediator, onTapped, "Logout", locatorId, enabled) { }
    }
}
