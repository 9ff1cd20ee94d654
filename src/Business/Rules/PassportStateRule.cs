/*
 * Maps BusinessState.Passport to the passport link specification alone, passing the uriService
 * through to it.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class PassportStateRule : Rule
    {
        public PassportStateRule(IUriService uriService) :
            base(BusinessState.Passport,
                new PassportLinkSpecification(uriService)
            )
        {
        }
    }
}
