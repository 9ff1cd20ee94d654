using System.Security.Cryptography.X509Certificates;
using EnsureThat;
using Microsoft.IdentityModel.Tokens;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;

namespace pribeRel.Business.Session
{
    /// <summary>
    /// The X.509 credential the server issued to this device, with the private key kept in the device's keystore.
    /// </summary>
    public class KeystoreCredential : ICredential
    {
        public X509Certificate2 Certificate { get; }
        public string CredentialId { get; }
        /// <summary>
        /// The API path names the credential by its id. A null id gives a path that ends at the
        /// slash.
        /// </summary>
        public string ResourceAddress => $"/api/v1/credentials/x509s/{CredentialId}";

        /// <summary>
        /// The credential the keystore holds now
        /// </summary>
        public KeystoreCredential(ICryptoComponent cryptoComponent)
            : this((KeystoreCredential)cryptoComponent.GetCredential())
        {
        }

        public KeystoreCredential(X509Certificate2 certificate, string credentialId)
        {
            // Only the certificate is required; the credential id may be null.
            EnsureArg.IsNotNull(certificate, nameof(certificate));

            Certificate = certificate;
            CredentialId = credentialId;
        }

        /// <summary>
        /// Copies the keystore's credential. The cast in the public constructor throws if
        /// GetCredential returns another ICredential type, and a null result throws here.
        /// </summary>
        private KeystoreCredential(KeystoreCredential credential) : this(credential.Certificate, credential.CredentialId)
        {
        }

        /// <summary>
        /// Signs with the credential's private key (RSA, SHA-256); the key carries the certificate for the x5c header.
        /// </summary>
        public SigningCredentials CreateSigningCredentials()
        {
            return new SigningCredentials(new X509SecurityKey(Certificate), SecurityAlgorithms.RsaSha256);
        }
    }
}
