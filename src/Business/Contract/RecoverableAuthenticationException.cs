/*
 * Authentication failure raised as a business exception that carries only its exception code.
 */
namespace pribeRel.Business.Contract
{
    public class RecoverableAuthenticationException : BusinessException
    {
        public RecoverableAuthenticationException(BusinessExceptionCode exceptionCode) : base(exceptionCode)
        {
        }
    }
}
