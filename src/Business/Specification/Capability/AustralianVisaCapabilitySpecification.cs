namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can take an Australian visa.
    /// </summary>
    public class AustralianVisaCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Checks only the capability list; a null list leaves it unsatisfied rather than throwing.
        /// </summary>
        public AustralianVisaCapabilitySpecification() :
            base(Capability.AustralianVisa)
        {
        }
    }
}
