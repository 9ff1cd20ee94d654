/*
 * Maps BusinessState.ImmiCard to the ImmiCard capability specification joined by And with the
 * ImmiCard link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class ImmiCardStateRule : Rule
    {
        /// <summary>
        /// Only the link specification takes the uriService.
        /// </summary>
        public ImmiCardStateRule(IUriService uriService):
            base(BusinessState.ImmiCard,
                // immi card capability
                new ImmiCardCapabilitySpecification()
                    .And(new ImmiCardLinkSpecification(uriService))
            )
        {
        }
    }
}
