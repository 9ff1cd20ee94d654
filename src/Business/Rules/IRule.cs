using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Rules
{
    /// <summary>
    /// a pattern that emit's a <see cref="BusinessState"/>
    /// the invocation of this pattern is controlled by the <see cref="RulesEngine"/>
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// The state the engine returns when this rule is the first one satisfied.
        /// </summary>
        BusinessState BusinessState { get; }
        /// <summary>
        /// Evaluated directly by the engine, so it must not be null.
        /// </summary>
        ISpecification<IProcessInformation> Specification { get; }
    }
}
