namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can take a marriage certificate.
    /// </summary>
    public class MarriageCertificateCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Matches MarriageCertificate only; a null capability list leaves it unsatisfied.
        /// </summary>
        public MarriageCertificateCapabilitySpecification() :
            base(Capability.MarriageCertificate)
        {
        }
    }
}
