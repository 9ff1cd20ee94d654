/*
 * Action item for the birth certificate; mediator, tap action, caller-supplied title and locator
 * id go unchanged to StepSectionActionItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments
{
    public class BirthCertificateStepSectionActionItem : StepSectionActionItem
    {
        public BirthCertificateStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId) : base(navigationMediator, onTapped, title, locatorId)
        {
        }
    }
}
