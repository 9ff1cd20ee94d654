/*
 * A settings link row titled "Terms and conditions". The caller supplies the tap handler, the
 * target URL and the locator root, all passed to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class TermsAndConditionsStepSectionLinkItem : StepSectionLinkItem
    {
        public TermsAndConditionsStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
             : base(navigationMediator, onTapped, "Terms and conditions", url, rootLocatorIdentifier)
        { }
    }
}
