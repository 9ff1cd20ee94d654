/*
 * Asynchronous contract to create, delete and renew a credential and to read its issue statement.
 * Creation takes only a p10 string, while the other calls address an existing credential by
 * ResourceLink.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ICredentialComponent
    {
        Task<BusinessResult<CredentialResponseModel>> CreateCredentialAsync(string p10);
        /// <summary>
        /// Deletion reports a bare bool rather than a BusinessResult.
        /// </summary>
        Task<bool> DeleteCredentialAsync(ResourceLink link);
        Task<BusinessResult<CredentialIssueStatementResponseModel>> GetIssueStatement(ResourceLink link);
        Task<BusinessResult<EmptyBusinessResponseModel>> CreateRenewalCredentialAsync(string p10, string correlationId, ResourceLink link);
    }
}
