namespace pribeRel.Services.Api.Contract.Model.Linking.ChangeOfNameCertificate
{
    /// <summary>
    /// The change of name certificate details submitted for verification: the current names, then the previous ones (2)
    /// </summary>
    public class ChangeOfNameCertificateDocumentRequestModel : ApiRequestModel
    {
        public string State { get; set; }

        public string GivenNames { get; set; }

        public string FamilyName { get; set; }

        /// <summary>
        /// GivenNames2 and FamilyName2 hold the previous names and the unnumbered fields the
        /// current ones, so don't swap them.
        /// </summary>
        public string GivenNames2 { get; set; }

        public string FamilyName2 { get; set; }

        public DateModel DateOfBirth { get; set; }

        public string RegistrationNumber { get; set; }

        public DateModel RegistrationDate { get; set; }

        public bool ConsentProvided { get; set; }
    }
}
