/*
 * Marks a business result as unprocessable and builds it from an error model alone.
 */
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract {
    public class UnprocessableBusinessResult<T> : BusinessResult<T> where T : class, IBusinessApiResponseModel {
        public UnprocessableBusinessResult(BusinessErrorModel error) : base(error) { }
    }
}
