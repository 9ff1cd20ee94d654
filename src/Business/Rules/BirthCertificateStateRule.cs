/*
 * Maps BusinessState.BirthCertificate to a single link specification, with no capability check in
 * front of it, unlike the visa and certificate rules.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class BirthCertificateStateRule : Rule
    {
        public BirthCertificateStateRule(IUriService uriService) :
            base(BusinessState.BirthCertificate,
                new BirthCertificateLinkSpecification(uriService)
            )
        {
        }
    }
}
