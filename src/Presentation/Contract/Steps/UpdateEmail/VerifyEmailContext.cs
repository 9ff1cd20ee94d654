/*
 * Holds what the verification screen needs: the email address the code went to, fixed at
 * construction, and the cancel, resend and submit links, which stay settable so they can be
 * replaced later.
 */
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public class VerifyEmailContext
    {
        public ResourceLink CancelLink { get; set; }

        public ResourceLink ResendLink { get; set; }

        public ResourceLink SubmitLink { get; set; }

        public string EmailAddress { get; }

        public VerifyEmailContext(ResourceLink cancelLink, ResourceLink resendLink, ResourceLink submitLink, string emailAddress)
        {
            CancelLink = cancelLink;
            ResendLink = resendLink;
            SubmitLink = submitLink;
            EmailAddress = emailAddress;
        }
    }
}
