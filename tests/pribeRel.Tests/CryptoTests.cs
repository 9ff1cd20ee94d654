/*
 * Exercises NativeCryptoService over a NativeCredentialRepository backed by a MemoryStorage that
 * the tests inspect directly. CreateRequest yields a PKCS#10 and stores the private key and
 * password under keys suffixed with the qualifier. Issue plays the server's part, signing a
 * certificate for the request's public key. InsertPublicCertificate then pairs that certificate
 * with the stored key, after which GetCredential returns a certificate that holds its private key.
 * Each test uses its own qualifier so entries in the storage never collide.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using pribeRel.Services.Crypto.Common;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Crypto.Contract.Model;
using pribeRel.Services.Storage.Contract;
using Xunit;

namespace pribeRel.Tests
{
    public class CryptoTests
    {
        private readonly MemoryStorage _storage = new MemoryStorage();
        private readonly NativeCryptoService _service;

        public CryptoTests()
        {
            _service = new NativeCryptoService(new NativeCredentialRepository(_storage), new CertificateFactory());
        }

        /// <summary>
        /// Every request uses the same password, and the later GetCredential calls pass that same
        /// value.
        /// </summary>
        private static CreateRequest Request(string qualifier) => new CreateRequest(qualifier, "secret-password", "poi", "id", "identity.example", "U");

        /// <summary>What the identity server does with the app's PKCS#10: issue an X.509 certificate for its key, signed by the server's CA.</summary>
        internal static string Issue(string p10base64)
        {
            var csr = new Pkcs10CertificationRequest(Convert.FromBase64String(p10base64));
            var generator = new RsaKeyPairGenerator();
            generator.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 2048));
            var ca = generator.GenerateKeyPair();
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(BigInteger.One);
            certificate.SetIssuerDN(new X509Name("CN=Test CA"));
            certificate.SetSubjectDN(csr.GetCertificationRequestInfo().Subject);
            // Starts a minute in the past so the certificate is already valid when it is checked
            // straight away.
            certificate.SetNotBefore(DateTime.UtcNow.AddMinutes(-1));
            certificate.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certificate.SetPublicKey(csr.GetPublicKey());
            return Convert.ToBase64String(certificate.Generate(new Asn1SignatureFactory("SHA256withRSA", ca.Private)).GetEncoded());
        }

        [Fact]
        public void CreateRequest_GivesAVerifiedCsrAndKeepsThePrivateKeyAndPassword()
        {
            var result = _service.CreateRequest(Request("q1"));

            var csr = new Pkcs10CertificationRequest(Convert.FromBase64String(result.P10base64));
            // Verify checks the CSR's signature against the public key inside it.
            Assert.True(csr.Verify());
            Assert.Contains("O=priberel.gov.au", csr.GetCertificationRequestInfo().Subject.ToString());
            // Stored under the storage key prefix followed by the qualifier, so here the suffix is
            // q1.
            Assert.True(_storage.HasKey($"{StorageKey.PRIVATE_KEY}q1"));
            Assert.Equal("secret-password", _storage.GetValue($"{StorageKey.PASSWORD}q1"));
        }

        [Fact]
        public void IssuedCertificate_RoundTripsThroughPkcs12WithThePrivateKey()
        {
            var p10 = _service.CreateRequest(Request("q2")).P10base64;

            _service.InsertPublicCertificate(new InsertPublicCertificateRequest("q2", "credential-7", "fingerprint", Issue(p10)));
            var credential = _service.GetCredential(new GetCredentialRequest("secret-password", "q2"));

            Assert.Equal("credential-7", credential.CredentialId);
            // Once the certificate is inserted, the separately stored private key is gone from
            // storage.
            Assert.False(_storage.HasKey($"{StorageKey.PRIVATE_KEY}q2"));
            var data = new byte[] { 1, 2, 3 };
            // Signs with the credential's private key and verifies with the public key taken from
            // the original CSR. This shows the credential holds the same key pair the request was
            // made with.
            var signature = credential.Certificate.GetRSAPrivateKey().SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var csrKey = (RsaKeyParameters)new Pkcs10CertificationRequest(Convert.FromBase64String(p10)).GetPublicKey();
            using var rsa = RSA.Create(new RSAParameters { Modulus = csrKey.Modulus.ToByteArrayUnsigned(), Exponent = csrKey.Exponent.ToByteArrayUnsigned() });
            Assert.True(rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public void Errors_CarryTheirCodes()
        {
            // An unknown qualifier has nothing stored under it.
            Assert.Equal("CRY000003", Assert.Throws<CryptoException>(() => _service.GetCredential(new GetCredentialRequest("secret-password", "none"))).Code);

            var p10 = _service.CreateRequest(Request("q3")).P10base64;
            // Three bytes that do not form a certificate are rejected with a code of their own.
            Assert.Equal("CRY000004", Assert.Throws<CryptoException>(() =>
                _service.InsertPublicCertificate(new InsertPublicCertificateRequest("q3", "credential-8", "fingerprint", Convert.ToBase64String(new byte[] { 1, 2, 3 })))).Code);

            _service.InsertPublicCertificate(new InsertPublicCertificateRequest("q3", "credential-8", "fingerprint", Issue(p10)));
            // Both the stored password and the one passed in are changed to the same new value,
            // and GetCredential still fails, with a code different from the two before.
            _storage.SetValue($"{StorageKey.PASSWORD}q3", "wrong-password");
            Assert.Equal("CRY000005", Assert.Throws<CryptoException>(() => _service.GetCredential(new GetCredentialRequest("wrong-password", "q3"))).Code);
        }
    }
}
