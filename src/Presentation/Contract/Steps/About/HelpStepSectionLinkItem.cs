/*
 * Link item titled "Help"; mediator, tap action, URL and locator identifier are passed unchanged
 * to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class HelpStepSectionLinkItem : StepSectionLinkItem
    {
        public HelpStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
            : base(navigationMediator, onTapped, "Help", url, rootLocatorIdentifier)
        {
        }
    }
}
