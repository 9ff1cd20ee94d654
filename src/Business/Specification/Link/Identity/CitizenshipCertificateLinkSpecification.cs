using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits a citizenship certificate.
    /// </summary>
    public class CitizenshipCertificateLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to citizenshipCertificateDocuments; with no target passed, any target the server
        /// sends matches.
        /// </summary>
        public CitizenshipCertificateLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.CitizenshipCertificateDocuments, "post")
        {
        }
    }
}
