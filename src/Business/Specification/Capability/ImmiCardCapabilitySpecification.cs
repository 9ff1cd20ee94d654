namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can take an ImmiCard.
    /// </summary>
    public class ImmiCardCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Matches ImmiCard only; a null capability list leaves it unsatisfied.
        /// </summary>
        public ImmiCardCapabilitySpecification() :
            base(Capability.ImmiCard)
        {
        }
    }
}
