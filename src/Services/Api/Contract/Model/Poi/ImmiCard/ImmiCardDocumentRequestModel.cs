/*
 * Holds the ImmiCard fields as settable properties with no checks of its own.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.ImmiCard
{
    /// <summary>
    /// The ImmiCard details submitted for verification
    /// </summary>
    public class ImmiCardDocumentRequestModel : ApiRequestModel
    {
        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string immiCardNumber { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool ConsentProvided { get; set; }
    }
}
