/*
 * Holds the citizenship certificate fields as settable properties. The class checks nothing and
 * accepts any value, null included.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.CitizenshipCertificate
{
    /// <summary>
    /// The citizenship certificate details submitted for verification
    /// </summary>
    public class CitizenshipCertificateRequestModel : ApiRequestModel
    {
        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        public DateModel AcquisitionDate { get; set; }

        public string StockNumber { get; set; }

        /// <summary>
        /// Stays false unless set.
        /// </summary>
        public bool ConsentProvided { get; set; }
    }
}
