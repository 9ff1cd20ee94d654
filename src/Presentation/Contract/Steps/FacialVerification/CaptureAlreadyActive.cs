/*
 * Recoverable liveness error for a capture that is already running. It adds only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class CaptureAlreadyActive : RecoverableLivenessErrorDetails
    {
        public CaptureAlreadyActive() : base(LivenessCodes.LIV000001.ToString())
        {
        }
    }
}
