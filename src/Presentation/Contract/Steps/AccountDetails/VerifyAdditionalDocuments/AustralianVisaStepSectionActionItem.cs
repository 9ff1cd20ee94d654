/*
 * Action item for the Australian visa document; mediator, tap action, caller-supplied title and
 * locator id go unchanged to StepSectionActionItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments
{
    public class AustralianVisaStepSectionActionItem : StepSectionActionItem
    {
        public AustralianVisaStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId) : base(navigationMediator, onTapped, title, locatorId)
        {
        }
    }
}
