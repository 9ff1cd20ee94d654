/*
 * Storage contract for credentials keyed by a credential qualifier. Each qualifier has three
 * separately settable and deletable values: a credential id, an encoded credential and a password.
 * Completed transactions are tracked by transaction id, apart from any qualifier.
 */
namespace pribeRel.Services.Crypto.Contract
{
    public interface INativeCredentialRepository
    {
        void Clear();

        void Delete(string credentialQualifier);
        void DeleteCredentialId(string CredentialQualifier);

        void DeleteEncodedCredential(string CredentialQualifier);

        void DeletePassword(string CredentialQualifier);
        string GetCredentialId(string CredentialQualifier);

        string GetEncodedCredential(string CredentialQualifier);

        bool HasCompletedTransaction(string transactionId);

        string GetPassword(string CredentialQualifier);

        void SetCredentialId(string credentialId, string CredentialQualifier);

        void SetEncodedCredential(string encodedCredential, string CredentialQualifier);

        void SetPassword(string password, string CredentialQualifier);

        void MarkCompletionTransaction(string transactionId);
    }
}
