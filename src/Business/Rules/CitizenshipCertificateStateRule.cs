/*
 * Maps BusinessState.CitizenshipCertificate to the citizenship certificate capability
 * specification joined by And with the citizenship certificate link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class CitizenshipCertificateStateRule : Rule
    {
        /// <summary>
        /// Only the link specification receives the uriService; the capability specification takes
        /// no arguments.
        /// </summary>
        public CitizenshipCertificateStateRule(IUriService uriService) :
            base(BusinessState.CitizenshipCertificate,
                // citizenship certificate capability
                new CitizenshipCertificateCapabilitySpecification()
                    .And(new CitizenshipCertificateLinkSpecification(uriService))
            )
        {
        }
    }
}
