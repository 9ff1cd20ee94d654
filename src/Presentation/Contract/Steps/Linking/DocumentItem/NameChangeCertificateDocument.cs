/*
 * Supplies the change of name certificate entry's title, description, type code and locator type
 * to the linking document base.
 */
namespace pribeRel.Presentation.Contract.Steps.Linking.DocumentItem
{
    public class NameChangeCertificateDocument : LinkingDocument
    {
        protected override string Title => "Change of name certificate";

        protected override string Description => "Have you legally changed your name?";

        protected override string TypeCode => "CN";

        protected override string LocatorDocumentType => "changeofnamecertificate";
    }
}
