/*
 * Non-recoverable liveness error for an unexpected fault. It supplies only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class UnexpectedError : NonRecoverableLivenessErrorDetails
    {
        public UnexpectedError() : base(LivenessCodes.LIV000011.ToString())
        {
        }
    }
}
