/*
 * Linking-process entry for an ImmiCard; same type code IM and locator type as ImmiCardDocument,
 * with the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class ImmiCardLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "ImmiCard";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "IM";
        protected override string LocatorDocumentType => "immicard";
    }
}
