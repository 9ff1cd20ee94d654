/*
 * Maps BusinessState.BindPribeRel to the explicit bind link specification alone; BindingFailedRule
 * reuses the same specification with extra conditions.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class ExplicitBindStateRule : Rule
    {
        public ExplicitBindStateRule(IUriService uriService) :
            base(
                BusinessState.BindPribeRel,
                new ExplicitBindLinkSpecification(uriService)
            )
        {
        }
    }
}
