using pribeRel.Business.Contract.Common.Process;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link that sends the email verification code again: it clones the email verification task.
    /// </summary>
    public class ResendEmailVerificationLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Same URL and verb as the email verification link; only target Clone tells the resend
        /// apart.
        /// </summary>
        public ResendEmailVerificationLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.EmailVerification, "post", TargetType.Clone)
        {
        }
    }
}
