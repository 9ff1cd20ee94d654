namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// Asks for the credential to be renewed with a new certificate request (PKCS#10)
    /// </summary>
    public class CredentialRenewalRequestModel : ApiRequestModel
    {
        public string P10 { get; set; }

        /// <summary>
        /// With Json.NET defaults, a null id is sent as JSON null.
        /// </summary>
        public string CorrelationId { get; set; }
    }
}
