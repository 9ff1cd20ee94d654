/*
 * Intro screen for facial verification. Starting is allowed only when the view model is valid, and
 * then the view model is passed to the state. Saving for later cancels verification, and help goes
 * to the state's help handler.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.FacialVerificationIntro
{
    public class FacialVerificationIntroActionableStep : FacialVerificationIntroStep
    {
        private readonly FacialVerificationState _state;

        public FacialVerificationIntroActionableStep(INavigationMediator navigationMediator, FacialVerificationState state)
        {
            _state = state;
            StepViewModel = new FacialVerificationIntroViewModel(navigationMediator, this);
        }

        public override void SaveForLater()
        {
            // Save for later uses the same cancellation as the other facial verification screens.
            _state.CancelFacialVerification();
        }

        public override void StartVerification()
        {
            if (ViewModel.IsValid())
            {
                _state.StartFacialVerification(StepViewModel);
            }
        }

        public override void OnHelpClicked()
        {
            _state.OnHelpClicked();
        }
    }
}
