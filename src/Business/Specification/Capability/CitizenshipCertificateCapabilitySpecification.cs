namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can take a citizenship certificate.
    /// </summary>
    public class CitizenshipCertificateCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Matches CitizenshipCertificate only; a null capability list leaves it unsatisfied.
        /// </summary>
        public CitizenshipCertificateCapabilitySpecification() :
            base(Capability.CitizenshipCertificate)
        {
        }
    }
}
