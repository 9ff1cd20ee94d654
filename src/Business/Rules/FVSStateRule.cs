/*
 * Maps BusinessState.FacialVerificationOption to the FVS passport capability specification joined
 * by And with the FVS link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class FVSStateRule : Rule
    {
        /// <summary>
        /// InProcessFVSStateRule adds passport resource and camera checks to these same two
        /// specifications.
        /// </summary>
        public FVSStateRule(IUriService uriService)
            : base
            (BusinessState.FacialVerificationOption,
                new FvsPassportCapabilitySpecification()
                    .And(new FVSLinkSpecification(uriService))
            )
        {
        }
    }
}
