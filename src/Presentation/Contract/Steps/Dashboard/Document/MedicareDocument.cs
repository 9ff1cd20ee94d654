/*
 * Medicare card entry whose screen name comes from the given step; it supplies the title, prompt
 * text, type code MD and locator type medicarecard.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class MedicareDocument : StepAccessibleDocument
    {
        public MedicareDocument(IStep step) : base(step)
        {
        }
        protected override string Title => "Medicare card";
        protected override string Description => "Provide details from your Medicare card";
        protected override string TypeCode => "MD";
        protected override string LocatorDocumentType => "medicarecard";
    }
}
