/*
 * Credential returned by the API: a credential token and the P7 string, both stored as given.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CredentialResponseModel : IBusinessApiResponseModel
    {
        public string CredentialToken { get; }

        public string P7 { get; }

        public CredentialResponseModel(string credentialToken, string p7)
        {
            CredentialToken = credentialToken;
            P7 = p7;
        }
    }
}
