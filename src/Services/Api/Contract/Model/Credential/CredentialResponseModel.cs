namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// The issued credential: its token and the certificate chain (PKCS#7)
    /// </summary>
    public class CredentialResponseModel : IResponseModel
    {
        public string CredentialToken { get; set; }

        public string P7 { get; set; }

        /// <summary>
        /// Accepts anything, even a missing token or chain; CredentialIssueStatementResponseModel
        /// rejects those.
        /// </summary>
        public void Validate()
        {
        }
    }
}
