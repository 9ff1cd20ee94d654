using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification
{
    /// <summary>
    /// Satisfied when an upgrade of the app is required (there is an upgrade link) and it has not been actioned yet.
    /// </summary>
    public class VersionUpgradeSpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // Once actioned, this stays unsatisfied even while the upgrade link is still present.
            return candidate.UpgradeLink != null && !candidate.UpgradeActioned;
        }
    }
}
