namespace pribeRel.Business
{
    /// <summary>
    /// Enum that specifies which transaction state the unit of work is currently in
    /// </summary>
    public enum TransactionStatus
    {
        //Unit Of Work hasnt been started yet
        NotStarted,

        //Unit Of Work has started
        Started,

        //Unit Of Work has been successfully completed
        Completed
    }
}
