/*
 * Non-recoverable liveness error for an encoder fault. It supplies only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class EncoderError : NonRecoverableLivenessErrorDetails
    {
        public EncoderError() : base(LivenessCodes.LIV000003.ToString())
        {
        }
    }
}
