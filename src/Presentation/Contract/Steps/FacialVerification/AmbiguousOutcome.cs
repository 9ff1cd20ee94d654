/*
 * Warning-level liveness failure for an unclear outcome, pairing its liveness code with a fixed
 * hold-still hint.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class AmbiguousOutcome : LivenessFailureWarningDetails
    {
        public AmbiguousOutcome() : base(LivenessCodes.LV1000.ToString(), "Try to keep still while taking the photo. If the issue persists, quit the app and try again later.")
        {
        }
    }
}
