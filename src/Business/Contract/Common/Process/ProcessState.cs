/*
 * The states a process can be in, held by IProcess.ProcessState.
 */
namespace pribeRel.Business.Contract.Common.Process
{
    public enum ProcessState
    {
        NotStarted,
        Pending,
        Success,
        Locked,
        UnableToVerify
    }
}
