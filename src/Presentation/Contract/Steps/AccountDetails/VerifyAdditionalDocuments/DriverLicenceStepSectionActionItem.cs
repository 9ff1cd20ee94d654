/*
 * Action item for the driver licence; mediator, tap action, caller-supplied title and locator id
 * pass unchanged to StepSectionActionItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments
{
    public class DriverLicenceStepSectionActionItem : StepSectionActionItem
    {
        public DriverLicenceStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId) : base(navigationMediator, onTapped, title, locatorId)
        {
        }
    }
}
