using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a birth certificate.
    /// </summary>
    public class BirthCertificateResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits resources at .../birthCertificateDocuments/{documentId}; the base adds the
        /// DocumentId suffix.
        /// </summary>
        public BirthCertificateResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.BirthCertificateDocuments)
        {
        }
    }
}
