/*
 * Maps BusinessState.Email to the email link specification alone, passing the uriService straight
 * through to it.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class CaptureEmailStateRule : Rule
    {
        public CaptureEmailStateRule(IUriService uriService) :
            base(
                BusinessState.Email,
                new EmailLinkSpecification(uriService)
            )
        {
        }
    }
}
