/*
 * Label item captioned "Date of birth"; the caller passes the date already formatted as
 * labelValue.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class IdentityDOBStepSectionLabelItem : StepSectionLabelItem
    {
        public IdentityDOBStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Date of birth", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
