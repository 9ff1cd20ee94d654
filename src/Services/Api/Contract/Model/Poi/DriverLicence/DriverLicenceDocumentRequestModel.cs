/*
 * Holds the driver licence fields as settable properties with no checks of its own.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.DriverLicence
{
    /// <summary>
    /// The driver licence details submitted for verification
    /// </summary>
    public class DriverLicenceDocumentRequestModel : ApiRequestModel
    {
        public string DocumentNumber { get; set; }

        public string GivenNames { get; set; }

        /// <summary>
        /// Kept apart from GivenNames, which no other document request model here does.
        /// </summary>
        public string MiddleName { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string State { get; set; }

        public bool ConsentProvided { get; set; }
    }
}
