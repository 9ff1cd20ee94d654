using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Variation
{
    /// <summary>
    /// The link that starts a change of the identity's email address.
    /// </summary>
    public class CreateEmailVariationSpecification : CreateVariationSpecification
    {
        /// <summary>
        /// Post to the email variations URL under the identity.
        /// </summary>
        public CreateEmailVariationSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.EmailVariation, "post")
        {
        }

        /// <inheritdoc />
        public override IdentityVariation GetVariation(ResourceLink link)
        {
            // Builds a new variation object on each call, from the link that was found.
            return new EmailIdentityVariation(link);
        }
    }
}
