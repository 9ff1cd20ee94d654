/*
 * Base class for facial-verification capture screens bound to FacialVerificationLivenessViewModel.
 */
using pribeRel.Presentation.Contract.Steps.FacialVerification;

namespace pribeRel.Droid.Steps.FacialVerificationIntro
{
    public abstract class FacialVerificationCaptureActivity : StepActivity<FacialVerificationLivenessViewModel>
    {
    }
}
