/*
 * Request carrying a public certificate as Base64 text, with its SHA-1 fingerprint, a credential
 * id, a qualifier and a legal name.
 */
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class InsertPublicCertificateRequest : ICryptoRequest
    {
        public string CredentialQualifier { get; }

        public string CredentialId { get; }

        public string SHA1FingerPrint { get; }

        public string LegalName { get; }

        public string P7CBase64 { get; }

        public InsertPublicCertificateRequest(string credentialQualifier, string credentialId, string sha1FingerPrint, string p7cbase64, string legalName = "poi")
        {
            // Unlike the other requests, these checks reject only null or empty values, so
            // whitespace-only strings pass.
            EnsureArg.IsNotNullOrEmpty(credentialQualifier);
            EnsureArg.IsNotNullOrEmpty(credentialId);
            EnsureArg.IsNotNullOrEmpty(sha1FingerPrint);
            EnsureArg.IsNotNullOrEmpty(p7cbase64);
            // The legal name's default applies only when the argument is omitted; passing null
            // explicitly throws here.
            EnsureArg.IsNotNullOrEmpty(legalName);

            CredentialQualifier = credentialQualifier;
            CredentialId = credentialId;
            SHA1FingerPrint = sha1FingerPrint;
            P7CBase64 = p7cbase64;
            LegalName = legalName;
        }
    }
}
