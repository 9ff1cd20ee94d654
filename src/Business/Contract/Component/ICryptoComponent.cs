/*
 * Crypto contract keyed by a credential qualifier string. CreateRequest yields a
 * CryptoCreateResultModel, and InsertPublicCertificate takes a credential id and a p7cbase64 value
 * for a qualifier. GetCredential, HasCredentialExpired and DeleteCredential read, test or remove a
 * credential.
 */
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ICryptoComponent
    {
        CryptoCreateResultModel CreateRequest(string credentialQualifier);
        void InsertPublicCertificate(string credentialId, string p7cbase64, string credentialQualifier);
        void Clear();
        ICredential GetCredential(string credentialQualifier = null);
        string GenerateRandomString(RandomStringSpecification specification);
        bool HasCredentialExpired(ICredential credential);
        void DeleteCredential(string credentialQualifier);
    }
}
