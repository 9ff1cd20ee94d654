/*
 * Dashboard action item with the fixed label "View your pribeRel information"; the caller supplies
 * the tap action and locator ID.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems
{
    public class IdentityDetailsStepSectionActionItem : StepSectionActionItem
    {
        public IdentityDetailsStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId) 
            : base(navigationMediator, onTapped, "View your pribeRel information", locatorId)
        {
        }
    }
}
