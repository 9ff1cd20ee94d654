/*
 * Clickable item with a switch control whose value is the initial selected state. The enabled flag
 * goes to both the item and the switch, and the switch runs onTapped.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionSwitchItem : StepSectionItem, IStepSectionSwitchItem
    {
        public StepSectionActionControl<bool> Selected { get; set; }

        public StepSectionSwitchItem(INavigationMediator navigationMediator, Action onTapped, string title, bool selected, bool enabled, string locatorId)
            : base(title, true, enabled, locatorId)
        {
            Selected = new StepSectionActionControl<bool>(navigationMediator, onTapped, selected, title, locatorId, enabled);
        }
    }
}
