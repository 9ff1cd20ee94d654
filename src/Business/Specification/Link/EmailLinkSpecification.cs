using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link that captures the email address.
    /// </summary>
    public class EmailLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Matches a post on the email template; no target type is passed, unlike the email
        /// verification link.
        /// </summary>
        public EmailLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.Email, "post")
        {
        }
    }
}
