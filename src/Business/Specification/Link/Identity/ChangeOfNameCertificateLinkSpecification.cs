using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link of a name linking process that submits a change of name certificate.
    /// </summary>
    public class ChangeOfNameCertificateLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to changeOfNameCertificateDocuments under a name linking process URL, whichever
        /// document started the linking.
        /// </summary>
        public ChangeOfNameCertificateLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.ChangeOfNameCertificateDocuments, "post")
        {
        }
    }
}
