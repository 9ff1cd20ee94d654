/*
 * Declares the callbacks that the photo review view model binds to its Submit, Cancel and Retake
 * photo buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto
{
    public abstract class FacialVerificationReviewPhotoStep : StepBase<FacialVerificationReviewPhotoViewModel>
    {
        public abstract void Submit();
        public abstract void Cancel();
        public abstract void RetakePhoto();
    }
}
