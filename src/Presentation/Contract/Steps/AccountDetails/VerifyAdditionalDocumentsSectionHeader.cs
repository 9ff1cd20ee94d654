/*
 * Declares VerifyAdditionalDocumentsStepSectionHeader, a StepSection subtype adding nothing beyond
 * its base constructor.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class VerifyAdditionalDocumentsStepSectionHeader : StepSection
    {
        public VerifyAdditionalDocumentsStepSectionHeader() : base()
        {
        }
    }
}
