using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that starts a facial verification.
    /// </summary>
    public class FVSLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to facialVerification; matches whatever target the server sends with the link.
        /// </summary>
        public FVSLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.FacialVerification, "post")
        {
        }
    }
}
