/*
 * Dashboard action item with the fixed label "How to use pribeRel"; the caller supplies the tap
 * action and locator ID.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems
{
    public class HowToUseStepSectionActionItem : StepSectionActionItem
    {
        public HowToUseStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId) 
            : base(navigationMediator, onTapped, "How to use pribeRel", locatorId)
        {
        }
    }
}
