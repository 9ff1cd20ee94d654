using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits a passport.
    /// </summary>
    public class PassportLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to passportDocuments; the first matching link among the current links is the one
        /// found.
        /// </summary>
        public PassportLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.PassportDocuments, "post")
        {
        }
    }
}
