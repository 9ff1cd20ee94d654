/*
 * Actionable label captioned "Email"; value, layout, locator identifier, tap action, mediator and
 * the variationAvailable flag pass unchanged to StepSectionActionableLabelItem.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class ChangeEmailStepSectionActionableLabelItem : StepSectionActionableLabelItem
    {
        public ChangeEmailStepSectionActionableLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier, Action onTapped, INavigationMediator navigationMediator, bool variationAvailable) : base("Email", labelValue, layout, rootLocatorIdentifier, onTapped, navigationMediator, variationAvailable)
        {
        }
    }
}
