/*
 * Generates a 2048-bit RSA key pair and a signed PKCS#10 request for it. It also combines the kept
 * private key with the issued certificate into a password-protected PKCS#12 store, returned as
 * base64, and loads such a store back into an X509Certificate2 with its private key attached. The
 * class keeps no state: the writer and the reader agree only through the fixed alias "SomeAlias",
 * so a store saved under another alias will not load here.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace pribeRel.Services.Crypto.Common
{
    public class CertificateFactory : ICertificateFactory
    {
        private const string SIGNATURE_ALGORITHM = "SHA512withRSA";

        /// <summary>
        /// Spaces are removed first, then each pair of hex digits becomes one byte. For example,
        /// "0A FF" becomes "0AFF", length 4, giving 0x0A and 0xFF. An odd trailing digit is dropped
        /// by the integer halving, and a non-hex pair makes Convert.ToByte throw.
        /// </summary>
        private static byte[] FromHexToBytes(string hex)
        {
            hex = hex.Replace(" ", "");
            byte[] raw = new byte[hex.Length / 2];
            for (int i = 0; i < raw.Length; i++)
            {
                raw[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return raw;
        }

        public Pkcs10Result CreatePKCS10Request()
        {
            AsymmetricCipherKeyPair keypair = GenerateKeyPair();

            var attrs = new Hashtable
            {
                { X509Name.C, "AU" },
                { X509Name.O, "priberel.gov.au" },
                { X509Name.DnQualifier, Guid.NewGuid().ToString() },
                { X509Name.CN, $"poi id" }
            };

            // The list, not the Hashtable, fixes the order of the name's components: CN, then
            // DnQualifier, O and C.
            var subject = new X509Name(new ArrayList { X509Name.CN, X509Name.DnQualifier, X509Name.O, X509Name.C }, attrs);
            byte[] appState = FromHexToBytes("16 0E 6D 79 67 6F 76 69 64 2E 67 6F 76 2E 61 75");
            ArrayList key1 = new ArrayList();
            IList value1 = new ArrayList();
            // The OID list and the extension list are matched by index, so each OID added here
            // needs its extension at the same position.
            key1.Add(new DerObjectIdentifier("1.2.36.1.333.1"));
            value1.Add(new Org.BouncyCastle.Asn1.X509.X509Extension(false, new DerOctetString(appState)));
            X509Extensions extensions = new X509Extensions(key1, value1);

            // The extensions go inside a PKCS#9 extensionRequest attribute, the standard way a
            // PKCS#10 request asks for extensions in the issued certificate.
            Asn1Set set = new DerSet(extensions);
            AttributeX509 attribute = new AttributeX509(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest, set);

            var csr = new Pkcs10CertificationRequest(
                SIGNATURE_ALGORITHM,
                subject,
                keypair.Public,
                new DerSet(attribute),
                keypair.Private);

            // Checks the new request's signature against its own public key before anything is
            // returned.
            if (!csr.Verify())
            {
                throw new Exception("SHA512withRSA: Failed public key check.");
            }

            // The private key is returned in memory and not stored here, so the caller must keep
            // it to build the PKCS#12 store later.
            return new Pkcs10Result(
                keypair.Private,
                csr.GetEncoded());
        }

        private AsymmetricCipherKeyPair GenerateKeyPair()
        {
            RsaKeyPairGenerator r = new RsaKeyPairGenerator();
            r.Init(new KeyGenerationParameters(new SecureRandom(new CryptoApiRandomGenerator()), 2048));
            return r.GenerateKeyPair();
        }

        public string CreatePkcs12Certificate(AsymmetricKeyParameter privateKey, byte[] pkcs7certificate, string password)
        {
            return CreatePfxFile(privateKey, pkcs7certificate, password);
        }

        public X509Certificate2 CreatePkcs12Certificate(string pkcs12base64, string password)
        {
            var ms = new MemoryStream(Convert.FromBase64String(pkcs12base64));
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.Load(ms, password.ToCharArray());

            var certificateEntry = store.GetCertificate("SomeAlias");
            // The key must be RSA in CRT form or the cast throws. A missing alias yields null
            // entries, and the dereferences that follow then throw.
            var privateKey = (Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters)store.GetKey("SomeAlias").Key;
            var windowsRsa = System.Security.Cryptography.RSA.Create(DotNetUtilities.ToRSAParameters(privateKey));

            var x509 = new X509Certificate2(certificateEntry.Certificate.GetEncoded());

            return x509.CopyWithPrivateKey(windowsRsa);
        }

        public string CreatePfxFile(AsymmetricKeyParameter privateKey, byte[] pkcs7certificate, string password)
        {
            var parser = new X509CertificateParser();
            var chain = new[]
            {
                new X509CertificateEntry(parser.ReadCertificate(pkcs7certificate))
            };
            Pkcs12Store pkcs12 = new Pkcs12StoreBuilder().Build();
            pkcs12.SetKeyEntry(
                "SomeAlias",
                new AsymmetricKeyEntry(privateKey),
                chain);
            var ms = new MemoryStream();
            pkcs12.Save(ms, password.ToCharArray(), new SecureRandom());

            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
