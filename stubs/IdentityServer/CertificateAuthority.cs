// Stand-in for the identity server's certificate authority, which issues the device credentials: an RSA key and a
// self-signed CA certificate made when the server starts and kept for the run. It issues an X.509 certificate from the
// app's PKCS#10 (005 CertificateFactory.CreatePKCS10Request: SHA512withRSA, subject CN/dnQualifier/O/C, one requested
// extension) once the request's signature checks out, and tells whether a certificate is one it issued.
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace IdentityServer
{
    public class CertificateAuthority
    {
        private const string SignatureAlgorithm = "SHA256WITHRSA";

        private readonly AsymmetricCipherKeyPair _keyPair;
        private readonly SecureRandom _random = new SecureRandom();

        /// <summary>The CA's self-signed certificate.</summary>
        public X509Certificate Certificate { get; }

        public CertificateAuthority()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(_random, 2048));
            _keyPair = generator.GenerateKeyPair();

            var name = new X509Name("CN=pribeRel stand-in credential CA,O=priberel.gov.au,C=AU");
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(BigInteger.One);
            certificate.SetIssuerDN(name);
            certificate.SetSubjectDN(name);
            certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificate.SetNotAfter(DateTime.UtcNow.AddYears(30));
            certificate.SetPublicKey(_keyPair.Public);
            certificate.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            certificate.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
            certificate.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(_keyPair.Public));
            Certificate = certificate.Generate(new Asn1SignatureFactory(SignatureAlgorithm, _keyPair.Private, _random));
        }

        /// <summary>
        /// The certification request in the base64 DER the app sends (its P10), or null when it can't be read or its
        /// signature does not check out with the public key it carries.
        /// </summary>
        public static Pkcs10CertificationRequest ReadRequest(string p10Base64)
        {
            try
            {
                var request = new Pkcs10CertificationRequest(Convert.FromBase64String(p10Base64));
                return request.Verify() ? request : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A certificate for the request's subject and public key, signed by this CA, with the given serial number,
        /// valid from notBefore to notAfter, for signing (the app signs its OpenID assertions with it); the extensions
        /// the request asks for are added as they are.
        /// </summary>
        public X509Certificate Issue(Pkcs10CertificationRequest request, BigInteger serialNumber, DateTime notBefore, DateTime notAfter)
        {
            var info = request.GetCertificationRequestInfo();
            var publicKey = request.GetPublicKey();
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(serialNumber);
            certificate.SetIssuerDN(Certificate.SubjectDN);
            certificate.SetSubjectDN(info.Subject);
            certificate.SetNotBefore(notBefore);
            certificate.SetNotAfter(notAfter);
            certificate.SetPublicKey(publicKey);
            certificate.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
            certificate.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            certificate.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(publicKey));
            certificate.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(Certificate));
            foreach (var extension in RequestedExtensions(info))
            {
                certificate.AddExtension(extension.Key, extension.Value.IsCritical, extension.Value.GetParsedValue());
            }

            return certificate.Generate(new Asn1SignatureFactory(SignatureAlgorithm, _keyPair.Private, _random));
        }

        /// <summary>Whether the certificate is signed by this CA and names it as its issuer.</summary>
        public bool HasIssued(X509Certificate certificate)
        {
            if (!certificate.IssuerDN.Equivalent(Certificate.SubjectDN))
            {
                return false;
            }

            try
            {
                certificate.Verify(_keyPair.Public);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The certificate in its DER bytes, or null when they are no certificate.</summary>
        public static X509Certificate ReadCertificate(byte[] der)
        {
            try
            {
                return new X509CertificateParser().ReadCertificate(der);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static IEnumerable<KeyValuePair<DerObjectIdentifier, X509Extension>> RequestedExtensions(CertificationRequestInfo info)
        {
            if (info.Attributes == null)
            {
                yield break;
            }

            foreach (Asn1Encodable encodable in info.Attributes)
            {
                var attribute = AttributePkcs.GetInstance(encodable);
                if (!attribute.AttrType.Equals(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest))
                {
                    continue;
                }

                foreach (Asn1Encodable value in attribute.AttrValues)
                {
                    var extensions = X509Extensions.GetInstance(value);
                    foreach (DerObjectIdentifier oid in extensions.ExtensionOids)
                    {
                        if (IsSetByAuthority(oid))
                        {
                            continue;
                        }

                        yield return new KeyValuePair<DerObjectIdentifier, X509Extension>(oid, extensions.GetExtension(oid));
                    }
                }
            }
        }

        private static bool IsSetByAuthority(DerObjectIdentifier oid)
        {
            return oid.Equals(X509Extensions.BasicConstraints) || oid.Equals(X509Extensions.KeyUsage)
                || oid.Equals(X509Extensions.SubjectKeyIdentifier) || oid.Equals(X509Extensions.AuthorityKeyIdentifier);
        }
    }
}
