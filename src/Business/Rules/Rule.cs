using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// A rule that emits its business state when its specification is satisfied by the process information.
    /// </summary>
    public abstract class Rule : IRule
    {
        /// <inheritdoc />
        public BusinessState BusinessState { get; }

        /// <inheritdoc />
        public ISpecification<IProcessInformation> Specification { get; }

        /// <summary>
        /// The state and specification are fixed at construction. The specification is not checked
        /// for null, and a null one throws when the engine evaluates it.
        /// </summary>
        protected Rule(BusinessState businessState, ISpecification<IProcessInformation> specification)
        {
            BusinessState = businessState;
            Specification = specification;
        }
    }
}
