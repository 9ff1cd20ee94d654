/*
 * Dashboard action item with the fixed label "Update your pribeRel email"; the tap action and
 * locator ID come from the caller.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems
{
    public class ChangeEmailStepSectionActionItem : StepSectionActionItem
    {
        public ChangeEmailStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId) 
            : base(navigationMediator, onTapped, "Update your pribeRel email", locatorId)
        {
        }
    }
}
