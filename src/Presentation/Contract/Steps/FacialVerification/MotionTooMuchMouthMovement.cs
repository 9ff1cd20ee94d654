/*
 * Info-level liveness failure for mouth movement. It advises keeping still and not talking.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class MotionTooMuchMouthMovement : LivenessFailureInfoDetails
    {
        public MotionTooMuchMouthMovement() : base("Your mouth is open", "Try to keep still and don't talk while taking the photo.")
        {
        }
    }
}
