/*
 * Info-level liveness failure for general movement, with a keep-still hint.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class MotionTooMuchMovement : LivenessFailureInfoDetails
    {
        public MotionTooMuchMovement() : base("Too much movement", "Try to keep still while taking the photo.")
        {
        }
    }
}
