using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits an ImmiCard.
    /// </summary>
    public class ImmiCardLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// The URL segment is immigrationCardDocuments; the link's target is not checked.
        /// </summary>
        public ImmiCardLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.ImmiCardDocuments, "post")
        {
        }
    }
}
