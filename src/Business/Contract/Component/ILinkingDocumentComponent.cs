/*
 * Submits a marriage or name change certificate asynchronously. Each call takes its model plus a
 * sequence of ResourceLink values and returns a BusinessResult wrapping the matching response
 * model.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ILinkingDocumentComponent
    {
        Task<BusinessResult<MarriageCertificateDocumentBusinessResponseModel>> CreateMarriageCertificateDocumentAsync(MarriageCertificateDocumentModel model, System.Collections.Generic.IEnumerable<ResourceLink> links);
        Task<BusinessResult<NameChangeCertificateDocumentBusinessResponseModel>> CreateNameChangeCertificateDocumentAsync(NameChangeCertificateDocumentModel model, System.Collections.Generic.IEnumerable<ResourceLink> links);
    }
}
