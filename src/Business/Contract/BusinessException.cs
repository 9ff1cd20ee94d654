using System;
using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// A business failure; its code is the name of the <see cref="BusinessExceptionCode"/>.
    /// </summary>
    public class BusinessException : CodedException
    {
        public BusinessException(BusinessExceptionCode exceptionCode) : this(exceptionCode, null)
        {
        }

        /// <summary>
        /// Passes the member name, such as "LNK000001", and that member's description text to the
        /// base.
        /// </summary>
        public BusinessException(BusinessExceptionCode exceptionCode, Exception innerException)
            : base(exceptionCode.ToString(), null, exceptionCode.GetDescription(), innerException)
        {
        }
    }
}
