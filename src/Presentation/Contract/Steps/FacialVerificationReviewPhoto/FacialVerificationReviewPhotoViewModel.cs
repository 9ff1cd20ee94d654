/*
 * Shows the captured photo for review before submission, holding the encoded image and token it
 * was given. Submit, Cancel and Retake photo forward to the review step. It registers no inputs,
 * and IsValid always returns true.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto
{
    public class FacialVerificationReviewPhotoViewModel : FormViewModel
    {
        private const string TitleText = "Review photo";

        public override string ScreenName => "Photo preview screen";

        public ImageControl ReviewImage { get; }
        public string ValidationToken { get; }
        public LabelControl Title { get; }
        public LabelControl ReviewDescription { get; }
        public LabelledButtonControl SubmitButton { get; }
        public LabelledButtonControl CancelButton { get; }
        public LabelledButtonControl RetakePhotoButton { get; }

        protected override string StepName { get; } = "facialverification.review";

        public override bool IsValid() => true;

        public FacialVerificationReviewPhotoViewModel(INavigationMediator navigationMediator, FacialVerificationReviewPhotoStep step, string encodedImage, string token) :
            base(navigationMediator)
        {
            Title = new LabelControl(TitleText, CreateLocatorIdentifier("title"));
            // The description text contains bold markup around the two checks.
            ReviewDescription = new LabelControl("Check that <b>your photo is clear</b> and <b>you are looking at the camera</b>.", CreateLocatorIdentifier("description"));
            SubmitButton = new LabelledButtonControl(navigationMediator, step.Submit, "Submit", CreateLocatorIdentifier("submit"), "Submits photo for verification");
            CancelButton = new LabelledButtonControl(navigationMediator, step.Cancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels the liveness process");
            RetakePhotoButton = new LabelledButtonControl(navigationMediator, step.RetakePhoto, "Retake photo", CreateLocatorIdentifier("retake"), "Restarts the liveness process");
            // The encoded image goes to the image control as given, and ValidationToken exposes
            // the token unchanged.
            ReviewImage = new ImageControl(CreateLocatorIdentifier("image"), "A photo of you taken in the previous step", encodedImage);
            ValidationToken = token;
        }
    }
}
