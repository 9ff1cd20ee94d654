using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// The outcome of a business operation: a response, an error, or neither when the operation
    /// ended without anything to return (incomplete).
    /// </summary>
    public class BusinessResult<T> where T : class, IBusinessApiResponseModel
    {
        public T Response { get; }

        public BusinessErrorModel Error { get; }

        public bool HasError => Error != null;

        /// <summary>
        /// Exactly one of Successful, HasError and IsIncomplete is true. A null passed to the
        /// response constructor gives an incomplete result.
        /// </summary>
        public bool Successful => !HasError && Response != null;

        public bool IsIncomplete => !HasError && Response == null;

        public BusinessResult()
        {
        }

        public BusinessResult(T response)
        {
            Response = response;
        }

        public BusinessResult(BusinessErrorModel error)
        {
            Error = error;
        }
    }
}
