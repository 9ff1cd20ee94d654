using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a change of name certificate.
    /// </summary>
    public class ChangeOfNameCertificateResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../changeOfNameCertificateDocuments/{documentId} under any name linking process
        /// URL.
        /// </summary>
        public ChangeOfNameCertificateResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.ChangeOfNameCertificateDocuments)
        {
        }
    }
}
