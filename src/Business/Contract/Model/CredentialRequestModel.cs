/*
 * Immutable holder for the P10 string sent when requesting a credential.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CredentialRequestModel
    {
        public string P10 { get; }

        public CredentialRequestModel(string p10)
        {
            P10 = p10;
        }
    }
}
