/*
 * Linking-process entry for a birth certificate; it shares type code BC and locator type
 * birthcertificate with BirthCertificateDocument but has the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class BirthCertificateLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Birth certificate";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "BC";
        protected override string LocatorDocumentType => "birthcertificate";
    }
}
