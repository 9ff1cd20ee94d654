namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can take a change of name certificate.
    /// </summary>
    public class ChangeOfNameCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Matches ChangeOfName only; a null capability list leaves it unsatisfied.
        /// </summary>
        public ChangeOfNameCapabilitySpecification() :
            base(Capability.ChangeOfName)
        {
        }
    }
}
