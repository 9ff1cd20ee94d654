using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Linking;
using pribeRel.Business.Specification.Link.Resource;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// InProcess linking state.
    /// 
    /// Deciding factors include:
    /// 
    /// * Any high assurance document resource (one or more).
    /// * Has linking process link.
    /// </summary>
    public class InProcessLinkingStateRule : Rule
    {
        /// <inheritdoc />
        public InProcessLinkingStateRule(IUriService uriService) :
            base(
                BusinessState.LinkingContinuation,
                new PassportResourceSpecification(uriService)
                    .Or(new MedicareResourceSpecification(uriService))
                    .Or(new DriverLicenceResourceSpecification(uriService))
                    .Or(new BirthCertificateResourceSpecification(uriService))
                    .Or(new VisaResourceSpecification(uriService))
                    .Or(new MarriageCertificateResourceSpecification(uriService))
                    .Or(new ChangeOfNameCertificateResourceSpecification(uriService))
                    .Or(new ImmiCardResourceSpecification(uriService))
                    .Or(new CitizenshipCertificateResourceSpecification(uriService))
                    .And(new LinkingProcessLinkSpecification(uriService))
            )
        {
        }
    }
}
