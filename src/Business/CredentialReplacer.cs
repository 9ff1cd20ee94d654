using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business
{
    /// <summary>
    /// Process step that uses an BusinessIdentifier to get a new certificate from the issuer. This step also writes into 
    /// secure storage a new P10 to be sent to the issuer, used as part of the Identity Renewal Process.
    /// </summary>
    public interface ICredentialReplacer : IUnitOfWork
    {
        /// <summary>
        /// De-activate the current local user credential and associated attributes in attribute store.
        /// </summary>
        void DeleteLocalCredential();

        /// <summary>
        /// Replace the local credential.
        /// </summary>
        /// <param name="correlationId"></param>
        void ReplaceIdentifiers(string correlationId);
    }
}
