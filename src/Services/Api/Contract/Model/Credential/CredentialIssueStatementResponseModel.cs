using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// The statement of a credential to issue: its token, the certificate chain (PKCS#7) and the links to renew it or remove the old one
    /// </summary>
    public class CredentialIssueStatementResponseModel : IResponseModel
    {
        public string CredentialToken { get; set; }

        public string P7 { get; set; }

        public IEnumerable<Link> Links { get; set; }

        public void Validate()
        {
            // Both the token and the chain are required, but Links may be missing. Whitespace-only
            // values pass here, unlike in EventResponseModel.
            if (string.IsNullOrEmpty(CredentialToken) || string.IsNullOrEmpty(P7))
                throw new InvalidApiResponseException(InvalidApiResponseCode.ApiReturnedEmpty);
        }
    }
}
