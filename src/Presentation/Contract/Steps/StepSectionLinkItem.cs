/*
 * Clickable, enabled item whose action control holds the URL as its value and the title as its
 * label, and runs onTapped. The control shares the item's locatorId, and the second constructor
 * also sets Description.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionLinkItem : StepSectionItem, IStepSectionLinkItem
    {
        public StepSectionActionControl<string> Url { get; }

        public StepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string title, string url, string locatorId)
            : base(title, locatorId)
        {
            Url = new StepSectionActionControl<string>(navigationMediator, onTapped, url, title, locatorId);
        }

        public StepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string title, string url, string description, string locatorId)
            : this(navigationMediator, onTapped, title, url, locatorId)
        {
            Description = description;
        }
    }
}
