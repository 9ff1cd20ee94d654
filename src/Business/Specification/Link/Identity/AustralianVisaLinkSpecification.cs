using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits an Australian visa.
    /// </summary>
    public class AustralianVisaLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to the visaDocuments collection; no target is passed, so the link's target is not
        /// checked.
        /// </summary>
        public AustralianVisaLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.VisaDocuments, "post")
        {
        }
    }
}
