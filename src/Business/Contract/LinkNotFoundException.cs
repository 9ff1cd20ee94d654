/*
 * Defines the business exception thrown when a required resource link is absent.
 */
namespace pribeRel.Business.Contract
{
    public class LinkNotFoundException : BusinessException
    {
        public LinkNotFoundException(BusinessExceptionCode exceptionCode = BusinessExceptionCode.LNK000001) : base(exceptionCode) { }
    }
}
