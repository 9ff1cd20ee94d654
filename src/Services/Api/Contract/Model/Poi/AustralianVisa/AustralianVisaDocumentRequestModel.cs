namespace pribeRel.Services.Api.Contract.Model.Poi.AustralianVisa
{
    /// <summary>
    /// The visa holder's passport details submitted for verification of the Australian visa
    /// </summary>
    public class AustralianVisaDocumentRequestModel : ApiRequestModel
    {
        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        public DateModel DateOfBirth { get; set; }

        /// <summary>
        /// The holder's passport number; no visa number is sent.
        /// </summary>
        public string PassportNumber { get; set; }

        public bool ConsentProvided { get; set; }
    }
}
