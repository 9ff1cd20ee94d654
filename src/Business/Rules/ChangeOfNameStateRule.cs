/*
 * Maps BusinessState.NameChangeCertificateAuthorised to the change-of-name capability
 * specification joined by And with the change-of-name certificate link specification.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class ChangeOfNameStateRule : Rule
    {
        /// <summary>
        /// Only the link specification needs the uriService; the capability specification is built
        /// without arguments.
        /// </summary>
        public ChangeOfNameStateRule(IUriService uriService) :
            base(
                BusinessState.NameChangeCertificateAuthorised,
                // change of name capacity
                new ChangeOfNameCapabilitySpecification()
                    .And(new ChangeOfNameCertificateLinkSpecification(uriService))
            )
        {
        }
    }
}
