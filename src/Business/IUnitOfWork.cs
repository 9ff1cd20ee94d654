namespace pribeRel.Business
{
    /// <summary>
    /// Interface for the Unit Of Work pattern
    /// </summary>
    public interface IUnitOfWork
    {
        // Method to start the business transaction
        bool BeginTransaction(string transactionId);
        // Method to commit the transaction
        void Commit(string transactionId);
        // Method to rollback the transaction
        void Rollback(string transactionId);
        // Which state is the transaction in
        TransactionStatus TransactionStatus { get; }
    }
}
