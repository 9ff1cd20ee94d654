/*
 * Info-level liveness failure for low light, with a short title and a hint to move somewhere
 * brighter.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LightingTooDark : LivenessFailureInfoDetails
    {
        public LightingTooDark() : base("It's too dark", "Move somewhere with more light.")
        {
        }
    }
}
