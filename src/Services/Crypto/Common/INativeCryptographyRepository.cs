/*
 * Adds storing, reading and deleting a pending private key by credential qualifier to the
 * credential repository contract.
 */
using pribeRel.Services.Crypto.Contract;
using Org.BouncyCastle.Crypto;

namespace pribeRel.Services.Crypto.Common
{
    public interface INativeCryptographyRepository : INativeCredentialRepository
    {
        void DeletePrivateKey(string CredentialQualifier);
        AsymmetricKeyParameter GetPrivateKey(string CredentialQualifier);
        void SetPrivateKey(AsymmetricKeyParameter key, string CredentialQualifier);
    }
}
