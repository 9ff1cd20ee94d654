/*
 * Linking-process entry for Medicare; same type code MD and locator type as MedicareDocument, but
 * titled Medicare and with the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class MedicareLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Medicare";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "MD";
        protected override string LocatorDocumentType => "medicarecard";
    }
}
