using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link that captures the personal details.
    /// </summary>
    public class PersonalDetailsLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to personalDetails under the process; the link's target is not checked.
        /// </summary>
        public PersonalDetailsLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.PersonalDetails, "post")
        {
        }
    }
}
