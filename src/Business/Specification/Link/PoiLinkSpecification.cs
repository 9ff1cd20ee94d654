using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link to the proof-of-identity process itself.
    /// </summary>
    public class PoiLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Get on the process itself; this link must not have target Api.
        /// </summary>
        public PoiLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.Poi, "get")
        {
        }
    }
}
