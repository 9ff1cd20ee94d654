using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;

namespace pribeRel.Droid.Steps.FacialVerificationIntro
{
    public abstract class FacialVerificationCaptureActivity : StepActivity<FacialVerificationLivenessViewModel>
    {
    }
}
