/*
 * ImmiCard entry whose screen name comes from the given step; it supplies the title, prompt text,
 * type code IM and locator type immicard.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class ImmiCardDocument : StepAccessibleDocument
    {
        public ImmiCardDocument(IStep step) : base(step)
        {
        }

        protected override string LocatorDocumentType => "immicard";
        protected override string Title => "ImmiCard";
        protected override string Description => "Provide details from your ImmiCard";
        protected override string TypeCode => "IM";
    }
}
