/*
 * Service contract for creating, fetching, inserting and deleting credentials. Each operation
 * takes one of the validated request models.
 */
using pribeRel.Services.Crypto.Contract.Model;

namespace pribeRel.Services.Crypto.Contract
{
    public interface ICryptoService
    {
        CreateResult CreateRequest(CreateRequest operation);

        GetCredentialResult GetCredential(GetCredentialRequest operation);

        void Delete(DeleteRequest operation);

        void Clear();

        void InsertPublicCertificate(InsertPublicCertificateRequest operation);
    }
}
