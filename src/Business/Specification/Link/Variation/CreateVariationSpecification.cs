using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Variation
{
    /// <summary>
    /// The link that starts a variation (a change of identity details), and the variation that link stands for.
    /// </summary>
    public abstract class CreateVariationSpecification : LinkSpecification
    {
        /// <summary>
        /// No target is passed, so variation links match whatever target they carry. Subclasses
        /// pair the template with the variation type GetVariation returns.
        /// </summary>
        protected CreateVariationSpecification(IUriService uriService, string template, string verb) :
            base(uriService, template, verb)
        {
        }

        /// <summary>
        /// The variation reached through the link.
        /// </summary>
        public abstract IdentityVariation GetVariation(ResourceLink link);
    }
}
