/*
 * Maps BusinessState.AustralianVisa to the Australian visa capability specification combined by
 * And with the Australian visa link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class AustralianVisaStateRule : Rule
    {
        /// <summary>
        /// Only the link specification takes the uriService.
        /// </summary>
        public AustralianVisaStateRule(IUriService uriService) :
            base(BusinessState.AustralianVisa,
                // Australian visa capability
                new AustralianVisaCapabilitySpecification()
                    .And(new AustralianVisaLinkSpecification(uriService)))
        {
        }
    }
}
