/*
 * Birth certificate entry whose screen name comes from the given step; it supplies the title,
 * prompt text, type code BC and locator type birthcertificate.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class BirthCertificateDocument : StepAccessibleDocument
    {
        public BirthCertificateDocument(IStep step) : base(step)
        {
        }

        protected override string Title => "Birth certificate";
        protected override string Description => "Provide details from your Australian birth certificate";
        protected override string TypeCode => "BC";
        protected override string LocatorDocumentType => "birthcertificate";
    }
}
