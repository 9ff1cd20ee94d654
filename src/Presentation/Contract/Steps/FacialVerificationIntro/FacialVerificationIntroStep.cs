/*
 * Declares the callbacks that the photo verification intro view model binds to its Start, Do this
 * later and Help buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerificationIntro
{
    public abstract class FacialVerificationIntroStep : StepBase<FacialVerificationIntroViewModel>
    {
        public abstract void StartVerification();
        public abstract void SaveForLater();
        public abstract void OnHelpClicked();
    }
}
