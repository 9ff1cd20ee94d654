/*
 * Manual entry screen for an ImmiCard. Back and help are forwarded to ImmiCardState, and submit
 * sends the view model to the state only when it is valid.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.ImmiCard;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.ImmiCard
{
    public class ImmiCardDetailsStep : ImmiCardManualEditStep
    {
        /// <summary>
        /// Set once in the constructor and used by every action.
        /// </summary>
        private ImmiCardState State;
        
        public ImmiCardDetailsStep(ImmiCardState state, INavigationMediator navigationMediator)
        {
            State = state;
            StepViewModel = new ImmiCardManualViewModel(navigationMediator, this);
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
            if (StepViewModel.IsValid())
            {
                State.SubmitImmiCardDetailsAsync(StepViewModel);
            }
        }
    }
}
