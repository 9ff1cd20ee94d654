namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application can verify the face against a passport.
    /// </summary>
    public class FvsPassportCapabilitySpecification : CapabilitySpecification
    {
        /// <summary>
        /// Both facial verification rules require this capability alongside the FVS link.
        /// </summary>
        public FvsPassportCapabilitySpecification() :
            base(Capability.FvsPassport)
        {
        }
    }
}
