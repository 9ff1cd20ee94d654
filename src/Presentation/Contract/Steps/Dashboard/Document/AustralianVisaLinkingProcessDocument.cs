/*
 * Linking-process entry for an Australian visa, with the shared pending description, type code VI
 * and locator type australianvisa.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class AustralianVisaLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Australian visa";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "VI";
        protected override string LocatorDocumentType => "australianvisa";
    }
}
