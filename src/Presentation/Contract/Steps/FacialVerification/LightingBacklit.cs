/*
 * Info-level liveness failure for backlighting. It gives a title and a hint to move away from the
 * light behind.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LightingBacklit : LivenessFailureInfoDetails
    {
        public LightingBacklit() : base("Check your lighting", "There's a shadow on your face. Move away from the light behind you.")
        {
        }
    }
}
