/*
 * Read-only label captioned "Email", used in account details when UpdateEmail is absent; other
 * arguments go straight to the base.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class ChangeEmailStepSectionLabelItem : StepSectionLabelItem
    {
        public ChangeEmailStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Email", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
