/*
 * StepSection subtype for the email section, adding nothing to its base.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class ChangeEmailStepSectionHeader : StepSection
    {
        public ChangeEmailStepSectionHeader() : base()
        {
        }
    }
}
