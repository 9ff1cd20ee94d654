namespace pribeRel.Services.Api.Contract.Model.Linking.MarriageCertificate
{
    /// <summary>
    /// The marriage certificate details submitted for verification; PersonOnCertificate says which of the two people is the user
    /// </summary>
    public class MarriageCertificateDocumentRequestModel : ApiRequestModel
    {
        public string State { get; set; }

        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        public string GivenNames2 { get; set; }

        public string FamilyName2 { get; set; }

        public DateModel MarriageDate { get; set; }

        /// <summary>
        /// This says which named person is the user. It is an int, so it is 0 when unset, and no
        /// range is checked. Which number means which person isn't fixed here.
        /// </summary>
        public int PersonOnCertificate { get; set; }

        public string RegistrationNumber { get; set; }

        public DateModel RegistrationDate { get; set; }

        public bool ConsentProvided { get; set; }
    }
}
