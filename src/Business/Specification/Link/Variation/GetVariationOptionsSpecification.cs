using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Variation
{
    /// <summary>
    /// The link to the variations (changes of details) the server offers for the identity.
    /// </summary>
    public class GetVariationOptionsSpecification : LinkSpecification
    {
        /// <summary>
        /// Get on the identity's variations, outside the process URL, keyed by identity id.
        /// </summary>
        public GetVariationOptionsSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.Variations, "get")
        {
        }
    }
}
