/*
 * Pairs the private key of a new request with the request's DER-encoded bytes; the key exists only
 * here until the caller stores it.
 */
using EnsureThat;
using Org.BouncyCastle.Crypto;

namespace pribeRel.Services.Crypto.Common
{
    public class Pkcs10Result
    {
        public AsymmetricKeyParameter PrivateKey { get; }

        public byte[] CertificateSigningRequest { get; }

        public Pkcs10Result(
            AsymmetricKeyParameter privateKey,
            byte[] certificateSigningRequest)
        {
            // Both values are required, and a null for either throws when the result is built.
            EnsureArg.IsNotNull(privateKey, nameof(privateKey));
            EnsureArg.IsNotNull(certificateSigningRequest, nameof(certificateSigningRequest));

            this.PrivateKey = privateKey;
            this.CertificateSigningRequest = certificateSigningRequest;
        }
    }
}
