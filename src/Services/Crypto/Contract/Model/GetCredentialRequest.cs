/*
 * Request for a stored credential. The constructor validates its inputs and derives an alias from
 * the domain and qualifier.
 */
using System;
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class GetCredentialRequest : ICryptoRequest
    {
        /// <summary>
        /// Credential qualifier
        /// </summary>
        public string CredentialQualifier { get; }

        public GetCredentialRequest(string password, string credentialQualifier, string domain = "priberel.gov.au")
        {
            // Checks run in this order, so when several inputs are blank, the qualifier's failure
            // is the one reported.
            EnsureArg.IsNotNullOrWhiteSpace(credentialQualifier, nameof(credentialQualifier));
            EnsureArg.IsNotNullOrWhiteSpace(password, nameof(password));
            EnsureArg.IsNotNullOrWhiteSpace(domain, nameof(domain));

            Password = password;
            // The qualifier "abc" with the domain "example.org" gives the alias
            // "ABRP:example.org_abc".
            Alias = $"ABRP:{domain}_{credentialQualifier}";
            CredentialQualifier = credentialQualifier;
        }

        [Obsolete("Only available until AusKey crypto is retired entirely")]
        public string Alias { get; }

        [Obsolete("Only available until AusKey crypto is retired entirely")]
        public string Password { get; }
    }
}
