/*
 * Face matching option built as a step-accessible document, so its screen name comes from the step
 * like the others; type code MF, locator type matchyourface.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class FacialVerificationOption : StepAccessibleDocument
    {
        public FacialVerificationOption(IStep step) : base(step)
        {
        }
        protected override string Title => "Match your face";
        protected override string Description => "Against your passport photo";
        protected override string TypeCode => "MF";
        protected override string LocatorDocumentType => "matchyourface";
    }
}
