using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that binds the identity explicitly.
    /// </summary>
    public class ExplicitBindLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to explicitBind under the process; the link's target is not checked.
        /// </summary>
        public ExplicitBindLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.ExplicitBind, "post")
        {
        }
    }
}
