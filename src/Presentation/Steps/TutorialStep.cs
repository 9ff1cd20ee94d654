/*
 * Tutorial screen that can run under any BaseState. Back and done both navigate back, and need
 * help opens a fixed help page through the state's LaunchUrl.
 */
using pribeRel.Presentation.Contract.Steps.Tutorial;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class TutorialStep : BaseStep<BaseState, TutorialViewModel>, ITutorialStep
    {
        public TutorialStep(BaseState state, Contract.INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new TutorialViewModel(navigationMediator, this);
        }

        public void OnBack()
        {
            State.NavigateBack();
        }

        public void OnDoneClicked()
        {
            State.NavigateBack();
        }

        public void OnNeedHelp()
        {
            State.LaunchUrl("https://www.help-portal.example/help");
        }
    }
}
