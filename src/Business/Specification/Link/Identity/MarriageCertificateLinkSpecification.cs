using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link of a name linking process that submits a marriage certificate.
    /// </summary>
    public class MarriageCertificateLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to marriageCertificateDocuments under any name linking process, whatever document
        /// triggered it.
        /// </summary>
        public MarriageCertificateLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.MarriageCertificateDocuments, "post")
        {
        }
    }
}
