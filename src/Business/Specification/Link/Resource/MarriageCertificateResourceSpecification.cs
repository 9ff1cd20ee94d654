using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a marriage certificate.
    /// </summary>
    public class MarriageCertificateResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../marriageCertificateDocuments/{documentId} under any name linking process URL.
        /// </summary>
        public MarriageCertificateResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.MarriageCertificateDocuments)
        {
        }
    }
}
