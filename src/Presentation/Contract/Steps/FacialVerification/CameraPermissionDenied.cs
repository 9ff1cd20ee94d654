/*
 * Recoverable liveness error for a refused camera permission. It passes only its code to the
 * shared base.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class CameraPermissionDenied : RecoverableLivenessErrorDetails
    {
        public CameraPermissionDenied() : base(LivenessCodes.LIV000006.ToString())
        {
        }
    }
}
