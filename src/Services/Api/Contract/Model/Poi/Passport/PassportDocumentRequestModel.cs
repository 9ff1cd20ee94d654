/*
 * Holds the passport fields, Gender among them, as settable properties with no checks of its own.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.Passport
{
    /// <summary>
    /// The passport details submitted for verification
    /// </summary>
    public class PassportDocumentRequestModel : ApiRequestModel
    {
        public string GivenName { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string Gender { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool ConsentProvided { get; set; }

        public string PassportNumber { get; set; }
    }
}
