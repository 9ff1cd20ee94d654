using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link that deletes the email verification task, to capture another email address.
    /// </summary>
    public class ChangeEmailLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Uses the same template as the verification link; only the delete method tells the two
        /// apart.
        /// </summary>
        public ChangeEmailLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.EmailVerification, "delete")
        {
        }
    }
}
