/*
 * Result pairing a certificate with its credential id. The constructor rejects a null certificate
 * and a blank credential id.
 */
using System.Security.Cryptography.X509Certificates;
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class GetCredentialResult
    {
        public X509Certificate2 Certificate { get; }

        public string CredentialId { get; }

        public GetCredentialResult(X509Certificate2 certificate, string credentialId)
        {
            EnsureArg.IsNotNull(certificate);
            EnsureArg.IsNotNullOrWhiteSpace(credentialId);
            Certificate = certificate;
            CredentialId = credentialId;
        }
    }
}
