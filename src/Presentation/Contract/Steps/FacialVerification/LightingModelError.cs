/*
 * Non-recoverable liveness error for a lighting model fault. It supplies only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LightingModelError : NonRecoverableLivenessErrorDetails
    {
        public LightingModelError() : base(LivenessCodes.LIV000004.ToString())
        {
        }
    }
}
