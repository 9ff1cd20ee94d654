/*
 * Maps BusinessState.Medicare to the Medicare link specification alone, with no capability check,
 * passing the uriService through.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class MedicareStateRule : Rule
    {
        public MedicareStateRule(IUriService uriService) :
            base(
                BusinessState.Medicare,
                new MedicareLinkSpecification(uriService)
            )
        {
        }
    }
}
