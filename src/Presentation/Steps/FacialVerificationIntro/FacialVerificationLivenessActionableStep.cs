/*
 * Runs the liveness capture screen. The view model gets the liveness token and streaming URL, and
 * on completion the step sends the valid view model together with the validation link it holds to
 * the state. Cancel restarts liveness instead of leaving the flow.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerificationIntro
{
    public class FacialVerificationLivenessActionableStep : FacialVerificationLivenessStep
    {
        private readonly FacialVerificationState _state;
        /// <summary>
        /// Kept from construction and passed unchanged to the state when liveness completes.
        /// </summary>
        private readonly ResourceLink _validationLink;

        public FacialVerificationLivenessActionableStep(INavigationMediator navigationMediator, FacialVerificationState state, ResourceLink validationLink, string livenessToken, string livenessStreamingUrl)
        {
            _state = state;
            _validationLink = validationLink;
            StepViewModel = new FacialVerificationLivenessViewModel(navigationMediator, this, livenessToken, livenessStreamingUrl);
        }

        public override void CompleteLiveness()
        {
            if (StepViewModel.IsValid())
            {
                _state.CompleteLiveness(StepViewModel, _validationLink);
            }
        }

        public override void OnCancel()
        {
            _state.RestartLiveness();
        }
    }
}
