/*
 * Linking process states, with Idle as the zero default.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum LinkingProcessStatus
    {
        Idle,
        Pending,
        Success,
        Cancelled,
        Failure
    }
}
