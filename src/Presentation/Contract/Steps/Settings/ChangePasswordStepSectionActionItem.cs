/*
 * A settings action row with the fixed label "Change password". The caller supplies the tap
 * handler, the locator id and whether the row is enabled.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class ChangePasswordStepSectionActionItem : StepSectionActionItem
    {
        public ChangePasswordStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId, bool enabled)
            : base(navigationMediator, onTapped, "Change password", locatorId, enabled) { }
    }
}
