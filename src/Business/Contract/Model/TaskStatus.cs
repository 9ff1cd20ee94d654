/*
 * Shares its name with System.Threading.Tasks.TaskStatus, so files importing both namespaces must
 * qualify it.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum TaskStatus
    {
        Submitted,
        Pending,
        Running,
        TechnicalError,
        Failed,
        Timeout,
        Verified,
        Pass
    }
}
