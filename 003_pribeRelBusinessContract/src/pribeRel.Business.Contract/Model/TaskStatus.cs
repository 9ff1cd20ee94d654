namespace pribeRel.Business.Contract.Model
{
    public enum TaskStatus
    {
        Submitted,
        Pending,
        TechnicalError,
        Failed,
        Timeout,
        Verified
    }
}
