/*
 * Holds the Medicare card fields as settable properties with no checks. The name is spread over
 * four FullName slots instead of given and family names.
 */
namespace pribeRel.Services.Api.Contract.Model.Poi.MedicareDetails
{
    /// <summary>
    /// The Medicare card details submitted for verification
    /// </summary>
    public class MedicareDetailsRequestModel : ApiRequestModel
    {
        public string FullName1 { get; set; }

        public string FullName2 { get; set; }

        public string FullName3 { get; set; }

        public string FullName4 { get; set; }

        public string MedicareCardNumber { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string CardExpiry { get; set; }

        public string CardType { get; set; }

        /// <summary>
        /// An int, so an unset value reads as 0 rather than null.
        /// </summary>
        public int IndividualReferencenumber { get; set; }

        public bool ConsentProvided { get; set; }
    }
}
