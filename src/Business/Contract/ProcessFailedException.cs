using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// The server reports that the process has failed; <see cref="ErrorCode"/> is the server's own code, when it gave one, else <see cref="CodedException.Code"/>.
    /// </summary>
    public class ProcessFailedException : CodedException
    {
        public string ErrorCode { get; }

        public ProcessFailedException()
            : this(BusinessExceptionCode.ProcessFailed.ToString(), null, null, BusinessExceptionCode.ProcessFailed.GetDescription())
        {
        }

        public ProcessFailedException(string code, string errorCode, string title, string description)
            : base(code, title, description)
        {
            // Without a server error code, ErrorCode falls back to code, so it is null only when
            // both are.
            ErrorCode = errorCode ?? code;
        }
    }
}
