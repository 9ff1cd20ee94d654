using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Business.Specification.Link.Linking;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// Dashboard state.
    /// 
    /// Deciding factors include:
    /// 
    /// * No links, or an identity document or linking process link.
    /// </summary>
    public class DashboardStateRule : Rule
    {
        /// <inheritdoc />
        public DashboardStateRule(IUriService uriService) :
            base(
                BusinessState.ZeroProofing,
                new HasNoLinksSpecification()
                    .Or(new PassportLinkSpecification(uriService))
                    .Or(new DriverLicenceLinkSpecification(uriService))
                    .Or(new MedicareLinkSpecification(uriService))
                    .Or(new AustralianVisaLinkSpecification(uriService))
                    .Or(new FVSLinkSpecification(uriService))
                    .Or(new BirthCertificateLinkSpecification(uriService))
                    .Or(new LinkingProcessLinkSpecification(uriService))
                    .Or(new ImmiCardLinkSpecification(uriService))
                    .Or(new CitizenshipCertificateLinkSpecification(uriService))
            )
        {
        }
    }
}
