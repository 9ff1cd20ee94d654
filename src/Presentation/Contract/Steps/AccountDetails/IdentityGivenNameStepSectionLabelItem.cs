/*
 * Label item captioned "Given name/s"; value, layout and locator identifier are passed unchanged
 * to StepSectionLabelItem.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class IdentityGivenNameStepSectionLabelItem : StepSectionLabelItem
    {
        public IdentityGivenNameStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Given name/s", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
