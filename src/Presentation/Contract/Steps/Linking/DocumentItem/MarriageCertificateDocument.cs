/*
 * Supplies the marriage certificate entry's title, description, type code and locator type to the
 * linking document base.
 */
namespace pribeRel.Presentation.Contract.Steps.Linking.DocumentItem
{
    public class MarriageCertificateDocument : LinkingDocument
    {
        protected override string Title => "Marriage certificate";

        protected override string Description => "Did you marry & update your name?";

        protected override string TypeCode => "MC";

        protected override string LocatorDocumentType => "marriagecertificate";
    }
}
