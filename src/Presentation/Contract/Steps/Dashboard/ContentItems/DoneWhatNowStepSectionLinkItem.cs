using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems
{
    public class DoneWhatNowStepSectionLinkItem : StepSectionLinkItem
    {
        public DoneWhatNowStepSectionLinkItem(INavigationMediator navigationMediator, Action onTapped, string url, string description, string rootLocatorIdentifier) 
            : base(navigationMediator, onTapped, "Where can I login?", url, description, rootLocatorIdentifier)
        {
        }
    }
}
