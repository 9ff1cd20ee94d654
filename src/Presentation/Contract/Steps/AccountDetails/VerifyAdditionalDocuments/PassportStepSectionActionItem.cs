/*
 * Action item for the passport; mediator, tap action, caller-supplied title and locator id pass
 * unchanged to StepSectionActionItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments
{
    public class PassportStepSectionActionItem : StepSectionActionItem
    {
        public PassportStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId) : base(navigationMediator, onTapped, title, locatorId)
        {
        }
    }
}
