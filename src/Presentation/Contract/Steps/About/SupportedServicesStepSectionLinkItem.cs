/*
 * Link item titled "Supported services"; mediator, tap action, URL and locator identifier are
 * passed unchanged to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class SupportedServicesStepSectionLinkItem : StepSectionLinkItem
    {
        public SupportedServicesStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier) : 
            base(navigationMediator, onTapped, "Supported services", url, rootLocatorIdentifier)
        {
        }
    }
}
