/*
 * Holds the birth certificate fields as settable properties with no checks of its own, so any
 * value, null included, is accepted here.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.BirthCertificate
{
    /// <summary>
    /// The birth certificate details submitted for verification
    /// </summary>
    public class BirthCertificateDocumentRequestModel : ApiRequestModel
    {
        public string State { get; set; }

        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string RegistrationNumber { get; set; }

        public DateModel RegistrationDate { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool ConsentProvided { get; set; }
    }
}
