/*
 * Declares the callbacks that the liveness view model binds to its Start and Cancel buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class FacialVerificationLivenessStep : StepBase<FacialVerificationLivenessViewModel>
    {
        public abstract void CompleteLiveness();
        public abstract void OnCancel();
    }
}
