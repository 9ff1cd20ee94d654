/*
 * Defines the business exception for an invalid state, defaulting to code STA000001.
 */
namespace pribeRel.Business.Contract
{
    public class InvalidStateException : BusinessException
    {
        public InvalidStateException(BusinessExceptionCode exceptionCode = BusinessExceptionCode.STA000001) : base(exceptionCode) { }
    }
}
