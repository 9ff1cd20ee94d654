using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification.Process
{
    /// <summary>
    /// Satisfied when the process could not verify the identity.
    /// </summary>
    public class UnableToVerifyProcessSpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // Only the state decides; current links are ignored, and CurrentProcess must be set.
            return candidate.CurrentProcess.ProcessState == ProcessState.UnableToVerify;
        }
    }
}
