/*
 * Label item captioned "Identity strength"; its value is the text produced by the account details
 * strength mapping.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class IdentityStrengthStepSectionLabelItem : StepSectionLabelItem
    {
        public IdentityStrengthStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Identity strength", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
