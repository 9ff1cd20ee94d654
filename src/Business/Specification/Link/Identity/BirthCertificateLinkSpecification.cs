using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits a birth certificate.
    /// </summary>
    public class BirthCertificateLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to birthCertificateDocuments; the link's target is not checked because none is
        /// passed.
        /// </summary>
        public BirthCertificateLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.BirthCertificateDocuments, "post")
        {
        }
    }
}
