/*
 * Dashboard section header for facial verification that passes every argument, its title included,
 * straight to StepSectionActionHeader without adding anything.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems
{
    public class FacialVerificationHeaderItem : StepSectionActionHeader
    {
        public FacialVerificationHeaderItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId, string description) 
            : base(navigationMediator, onTapped, title, locatorId, description)
        {
        }

    }
}
