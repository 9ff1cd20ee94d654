namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// Asks for a credential to be issued for the certificate request (PKCS#10)
    /// </summary>
    public class CredentialRequestModel : ApiRequestModel
    {
        /// <summary>
        /// With Json.NET defaults the property name is the JSON key, so renaming it changes the
        /// request.
        /// </summary>
        public string P10 { get; set; }
    }
}
