/*
 * Step contract for the capture-failure screen. Subclasses decide what Accept does.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class LivenessCaptureFailureStep : StepBase<LivenessCaptureFailureViewModel>
    {
        public abstract void Accept();
    }
}
