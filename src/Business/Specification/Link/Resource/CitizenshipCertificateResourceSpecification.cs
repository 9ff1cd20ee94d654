using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a citizenship certificate.
    /// </summary>
    public class CitizenshipCertificateResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../citizenshipCertificateDocuments/{documentId}; a null or empty current resource
        /// never satisfies it.
        /// </summary>
        public CitizenshipCertificateResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.CitizenshipCertificateDocuments)
        {
        }
    }
}
