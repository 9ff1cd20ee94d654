/*
 * Citizenship certificate entry whose screen name comes from the given step, with type code CC and
 * locator type citizenshipcertificate; its linking counterpart reuses both values.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class CitizenshipCertificateDocument : StepAccessibleDocument
    {
        public CitizenshipCertificateDocument(IStep step) : base(step)
        {
        }
        protected override string Title => "Citizenship certificate";
        protected override string Description => "Provide details from your citizenship certificate";
        protected override string TypeCode => "CC";
        protected override string LocatorDocumentType => "citizenshipcertificate";
    }
}
