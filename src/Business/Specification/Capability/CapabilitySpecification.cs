/*
 * Base specification that holds one capability, fixed by the subclass constructor, and is
 * satisfied when the process information's capability list contains it.
 */
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification.Capability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the application's capabilities contain the given capability.
    /// </summary>
    public abstract class CapabilitySpecification : Specification<IProcessInformation>
    {
        private readonly Capability _capability;

        protected CapabilitySpecification(Capability capability)
        {
            _capability = capability;
        }

        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // A null capability list counts as unsatisfied rather than throwing; an empty list
            // never matches.
            return candidate.Capabilities != null && candidate.Capabilities.Contains(_capability);
        }
    }
}
