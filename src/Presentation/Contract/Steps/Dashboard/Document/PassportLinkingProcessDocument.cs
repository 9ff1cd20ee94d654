/*
 * Linking-process entry for an Australian passport; same type code PP and locator type as
 * PassportDocument, with the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class PassportLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Australian passport";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "PP";
        protected override string LocatorDocumentType => "australianpassport";
    }
}
