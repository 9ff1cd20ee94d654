/*
 * Carries the inputs of a create request to the crypto service as read-only values, all fixed at
 * construction.
 */
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class CreateRequest : ICryptoRequest
    {
        public string CredentialQualifier { get; }

        public string Password { get; }

        public string LegalName { get; }

        public string Identifier { get; }

        public string Domain { get; }

        public string CredentialType { get; }

        public CreateRequest(string credentialQualifier, string password, string legalName, string identifier, string domain, string credentialType)
        {
            // Only the qualifier and password must be non-blank. EnsureThat throws on null, empty
            // or whitespace, so a bad request fails here, while the other four arguments may be
            // null.
            EnsureArg.IsNotNullOrWhiteSpace(credentialQualifier, nameof(credentialQualifier));
            EnsureArg.IsNotNullOrWhiteSpace(password, nameof(password));

            CredentialQualifier = credentialQualifier;
            Password = password;
            LegalName = legalName;
            Identifier = identifier;
            Domain = domain;
            CredentialType = credentialType;
        }
    }
}
