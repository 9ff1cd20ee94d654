/*
 * Checks whether the current process's state is exactly Locked, for code that evaluates
 * specifications against process information.
 */
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification.Process
{
    /// <summary>
    /// Satisfied when the process is locked.
    /// </summary>
    public class LockedProcessSpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // Any other state, UnableToVerify included, does not satisfy it.
            return candidate.CurrentProcess.ProcessState == ProcessState.Locked;
        }
    }
}
