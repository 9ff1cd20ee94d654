/*
 * Info-level liveness failure for an over-lit face. It pairs a title with advice to find more
 * shade.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LightingFaceTooBright : LivenessFailureInfoDetails
    {
        public LightingFaceTooBright() : base("It's too bright", "There's too much light detected on your face. Move somewhere with more shade.")
        {
        }
    }
}
