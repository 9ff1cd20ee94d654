/*
 * Info-level liveness failure for weak flash reflection. It advises moving away from backlight or
 * raising screen brightness.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LightingFlashReflectionTooLow : LivenessFailureInfoDetails
    {
        public LightingFlashReflectionTooLow() : base("Check your lighting", "Move away from the light behind you or turn up your screen brightness.")
        {
        }
    }
}
