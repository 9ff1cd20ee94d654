/*
 * Shows the captured photo for review before submission. The encoded image and validation token go
 * into the view model, while the validation link stays in this step and is sent with the view
 * model on submit. Retake restarts liveness and cancel ends facial verification.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerificationIntro
{
    public class FacialVerificationReviewPhotoActionableStep : FacialVerificationReviewPhotoStep
    {
        private readonly FacialVerificationState _state;
        private readonly ResourceLink _validationLink;
        

        public FacialVerificationReviewPhotoActionableStep(INavigationMediator navigationMediator, FacialVerificationState state, string encodedReviewImage, ResourceLink validationLink, string validationToken)
        {
            _state = state;
            _validationLink = validationLink;
            StepViewModel = new FacialVerificationReviewPhotoViewModel(navigationMediator, this, encodedReviewImage, validationToken);
        }

        public override void Cancel()
        {
            _state.CancelFacialVerification();
        }

        public override void RetakePhoto()
        {
            _state.RestartLiveness();
        }
        
        /// <summary>
        /// The validation link sent here is the one given at construction; the state receives it
        /// together with the view model.
        /// </summary>
        public override void Submit()
        {
            _state.SubmitFacialVerification(StepViewModel, _validationLink);
        }
    }
}
