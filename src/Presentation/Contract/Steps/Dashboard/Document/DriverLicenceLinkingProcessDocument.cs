/*
 * Linking-process entry for a driver licence; same type code DL and locator type as
 * DriverLicenceDocument, with the pending description.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class DriverLicenceLinkingProcessDocument : LinkingProcessDocument
    {
        protected override string Title => "Driver licence";
        protected override string Description => "Pending, confirm your name";
        protected override string TypeCode => "DL";
        protected override string LocatorDocumentType => "driverlicence";
    }
}
