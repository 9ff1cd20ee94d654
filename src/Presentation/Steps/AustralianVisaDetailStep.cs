/*
 * Australian visa detail step. It holds its own AustralianVisaState reference and routes back,
 * help and submit from the view to it, submitting only when the view model validates.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.AustralianVisa;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class AustralianVisaDetailStep : CaptureAustralianVisaDetailsStep
    {
        private readonly AustralianVisaState State;
        
        public AustralianVisaDetailStep(AustralianVisaState state, INavigationMediator navigationMediator)
        {
            State = state;
            StepViewModel = new AustralianVisaViewModel(navigationMediator, this);
        }
        
        public override void OnBack()
        {
            State.NavigateBack();
        }

        public override void OnHelp()
        {
            State.OnHelp();
        }

        public override void OnSubmit()
        {
            // Invalid input is not forwarded; the state's submission runs only for a view model
            // that passes IsValid.
            if (StepViewModel.IsValid())
            {
                State.SubmitAustralianVisaDetailsAsync(StepViewModel);
            }
        }
    }
}
