/*
 * Link item titled "Tell us what you think"; mediator, tap action, URL and locator identifier go
 * unchanged to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class GiveFeedbackStepSectionLinkItem : StepSectionLinkItem
    {
        public GiveFeedbackStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
            : base(navigationMediator, onTapped, "Tell us what you think", url, rootLocatorIdentifier)
        {
        }
    }
}
