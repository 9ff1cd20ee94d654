/*
 * A settings link row titled "Privacy notice". The caller supplies the tap handler, the target URL
 * and the locator root, all passed to StepSectionLinkItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class PrivacyPolicyStepSectionLinkItem : StepSectionLinkItem
    {
        public PrivacyPolicyStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string rootLocatorIdentifier)
             : base(navigationMediator, onTapped, "Privacy notice", url, rootLocatorIdentifier)
        { }
    }
}
