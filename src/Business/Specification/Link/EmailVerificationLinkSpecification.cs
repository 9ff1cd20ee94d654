using pribeRel.Business.Contract.Common.Process;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The link that submits the email verification code.
    /// </summary>
    public class EmailVerificationLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Passes an API target as well as the method, unlike the delete link on the same template.
        /// </summary>
        public EmailVerificationLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.EmailVerification, "post", TargetType.Api)
        {
        }
    }
}
