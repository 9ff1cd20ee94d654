/*
 * Defines the business timeout exception, defaulting to code SYS000003.
 */
using System;

namespace pribeRel.Business.Contract
{
    public class TimeoutException : BusinessException
    {
        public TimeoutException(BusinessExceptionCode exceptionCode = BusinessExceptionCode.SYS000003) : base(exceptionCode) { }
    }
}
