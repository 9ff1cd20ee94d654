/*
 * Recoverable liveness error for a camera fault. It supplies only its code and inherits the shared
 * text.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class CameraError : RecoverableLivenessErrorDetails
    {
        public CameraError() : base(LivenessCodes.LIV000005.ToString())
        {
        }
    }
}
