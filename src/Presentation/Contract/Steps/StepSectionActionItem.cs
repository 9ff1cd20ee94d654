/*
 * Clickable list item carrying an action control that runs onTapped. The title is both the
 * control's value and its label, and the item and its control share one locatorId.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionActionItem : StepSectionItem, IStepSectionActionItem
    {
        public StepSectionActionControl<string> ActionTitle { get; }

        public StepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId)
            : this(navigationMediator, onTapped, title, locatorId, true)
        {
        }

        public StepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId, bool enabled)
            : base(title, true, enabled, locatorId)
        {
            ActionTitle = new StepSectionActionControl<string>(navigationMediator, onTapped, title, title, locatorId, enabled);
        }

        /// <summary>
        /// Sets Description after construction; this goes through Set, so it raises a change
        /// notification when the value differs.
        /// </summary>
        public StepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId, string description)
            : this(navigationMediator, onTapped, title, locatorId, true)
        {
            Description = description;
        }
    }
}
