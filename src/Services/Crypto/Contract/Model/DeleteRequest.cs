/*
 * Request naming the credential to delete.
 */
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class DeleteRequest : ICryptoRequest
    {
        /// <summary>
        /// Credential qualifier
        /// </summary>
        public string CredentialQualifier { get; }

        public DeleteRequest(string credentialQualifier)
        {
            // Rejects null, empty or whitespace-only qualifiers, so a built request always names a
            // credential.
            EnsureArg.IsNotNullOrWhiteSpace(credentialQualifier);
            CredentialQualifier = credentialQualifier;
        }
    }
}
