/*
 * Maps BusinessState.EmailVerification to the email verification link specification alone, passing
 * the uriService through to it.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class EmailVerificationStateRule : Rule
    {
        public EmailVerificationStateRule(IUriService uriService) :
            base(BusinessState.EmailVerification,
                new EmailVerificationLinkSpecification(uriService)
            )
        {
        }
    }

}
