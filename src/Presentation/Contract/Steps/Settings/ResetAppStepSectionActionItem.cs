/*
 * A settings action row labelled "Reset app". No enabled flag is passed, so the base overload
 * decides that state.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class ResetAppStepSectionActionItem : StepSectionActionItem
    {
        public ResetAppStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string locatorId)
            : base(navigationMediator, onTapped, "Reset app", locatorId) { }
    }
}
