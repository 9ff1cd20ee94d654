/*
 * Contract for creating certificate requests and for building and reading PKCS#12 credentials,
 * used by NativeCryptoService.
 */
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;

namespace pribeRel.Services.Crypto.Common
{
    public interface ICertificateFactory
    {
        Pkcs10Result CreatePKCS10Request();
        string CreatePkcs12Certificate(AsymmetricKeyParameter privateKey, byte[] pkcs7certificate, string password);
        X509Certificate2 CreatePkcs12Certificate(string pkcs12base64, string password);
    }
}
