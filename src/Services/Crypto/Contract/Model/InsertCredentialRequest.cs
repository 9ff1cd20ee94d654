/*
 * Request carrying a credential's id, encoded form and password, stored under a qualifier.
 */
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class InsertCredentialRequest : ICryptoRequest
    {
        /// <summary>
        /// Credential qualifier
        /// </summary>
        public string CredentialQualifier { get; }

        public string CredentialId { get; }

        public string EncodedCredential { get; }

        public string Password { get; }

        public InsertCredentialRequest(string credentialQualifier, string credentialId, string encodedCredential, string password)
        {
            // Each of the four values must be non-null and non-blank, so any stored field is
            // always present.
            EnsureArg.IsNotNullOrWhiteSpace(credentialQualifier);
            EnsureArg.IsNotNullOrWhiteSpace(credentialId);
            EnsureArg.IsNotNullOrWhiteSpace(encodedCredential);
            EnsureArg.IsNotNullOrWhiteSpace(password);
            CredentialQualifier = credentialQualifier;
            CredentialId = credentialId;
            Password = password;
            EncodedCredential = encodedCredential;
        }
    }
}
