/*
 * StepSection subtype for the identity details section, adding nothing to its base.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class IdentityDetailsStepSectionHeader : StepSection
    {
        public IdentityDetailsStepSectionHeader() : base()
        {
        }
    }
}
