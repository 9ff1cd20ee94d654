/*
 * Maps BusinessState.MarriageCertificateAuthorised to the marriage certificate capability
 * specification joined by And with the marriage certificate link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class MarriageCertificateStateRule : Rule
    {
        /// <summary>
        /// Only the link specification takes the uriService; the capability specification is built
        /// without arguments.
        /// </summary>
        public MarriageCertificateStateRule(IUriService uriService) :
            base(BusinessState.MarriageCertificateAuthorised,
                // marriage certificate capability
                new MarriageCertificateCapabilitySpecification()
                    .And(new MarriageCertificateLinkSpecification(uriService))
            )
        {
        }
    }
}
