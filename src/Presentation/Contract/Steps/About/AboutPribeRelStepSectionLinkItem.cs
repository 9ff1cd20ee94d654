/*
 * Link item with the fixed title "What is pribeRel?", passing mediator, tap action, URL and
 * locator identifier unchanged to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class AboutPribeRelStepSectionLinkItem : StepSectionLinkItem
    {
        public AboutPribeRelStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
            : base(navigationMediator, onTapped, "What is pribeRel?", url, rootLocatorIdentifier)
        {
        }
    }
}
