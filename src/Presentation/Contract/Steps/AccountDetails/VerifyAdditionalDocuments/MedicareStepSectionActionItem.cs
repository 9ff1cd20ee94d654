/*
 * Action item for Medicare; mediator, tap action, caller-supplied title and locator id pass
 * unchanged to StepSectionActionItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments
{
    public class MedicareStepSectionActionItem : StepSectionActionItem
    {
        public MedicareStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId) : base(navigationMediator, onTapped, title, locatorId)
        {
        }
    }
}
