/*
 * Driver licence entry whose screen name comes from the given step; it supplies the title, prompt
 * text, type code DL and locator type driverlicence.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class DriverLicenceDocument : StepAccessibleDocument
    {
        public DriverLicenceDocument(IStep step) : base(step)
        {
        }
        protected override string Title => "Driver licence";
        protected override string Description => "Provide details from your Australian driver licence";
        protected override string TypeCode => "DL";
        protected override string LocatorDocumentType => "driverlicence";
    }
}
