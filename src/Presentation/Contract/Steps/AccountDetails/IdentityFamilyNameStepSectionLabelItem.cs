/*
 * Label item captioned "Family name"; value, layout and locator identifier are passed unchanged to
 * StepSectionLabelItem.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class IdentityFamilyNameStepSectionLabelItem : StepSectionLabelItem
    {
        public IdentityFamilyNameStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Family name", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
