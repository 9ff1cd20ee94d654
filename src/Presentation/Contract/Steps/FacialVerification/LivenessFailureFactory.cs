/*
 * Maps a LivenessFailureCodes value to a new failure details object. The result is either an info
 * hint made of a title and description, or a warning that carries a liveness code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LivenessFailureFactory
    {
        public static LivenessFailureDetails GetDetails(LivenessFailureCodes code)
        {
            switch (code)
            {
                case LivenessFailureCodes.AmbiguousOutcome:
                    return new AmbiguousOutcome();
                case LivenessFailureCodes.LightingBacklit:
                    return new LightingBacklit();
                case LivenessFailureCodes.LightingFaceTooBright:
                    return new LightingFaceTooBright();
                case LivenessFailureCodes.LightingFlashReflectionTooLow:
                    return new LightingFlashReflectionTooLow();
                case LivenessFailureCodes.LightingTooDark:
                    return new LightingTooDark();
                case LivenessFailureCodes.MotionTooMuchMouthMovement:
                    return new MotionTooMuchMouthMovement();
                case LivenessFailureCodes.MotionTooMuchMovement:
                    return new MotionTooMuchMovement();
                // Unmatched codes fall back to DefaultLivenessFailure, so a details object is
                // returned for every input.
                default:
                    return new DefaultLivenessFailure();
            }
        }
    }
}
