/*
 * Linking-process entry for a citizenship certificate; it shares type code CC and locator type
 * with CitizenshipCertificateDocument but uses the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class CitizenshipCertificateLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Citizenship certificate";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "CC";
        protected override string LocatorDocumentType => "citizenshipcertificate";
    }
}
