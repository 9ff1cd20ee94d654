/*
 * Australian passport entry whose screen name comes from the given step; it supplies the title,
 * prompt text, type code PP and locator type australianpassport.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class PassportDocument : StepAccessibleDocument
    {
        public PassportDocument(IStep step) : base(step)
        {
        }
        protected override string Title => "Australian passport";
        protected override string Description => "Provide details from your Australian passport";
        protected override string TypeCode => "PP";
        protected override string LocatorDocumentType => "australianpassport";
    }
}
