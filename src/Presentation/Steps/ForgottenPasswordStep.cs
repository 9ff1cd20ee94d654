/*
 * Forgotten password alert. Continue resets the application through the state and Back navigates
 * back, and both are wired into the view model as callbacks on this step.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class ForgottenPasswordStep : Contract.Steps.Alerts.AlertStep, IForgottenPasswordStep
    {
        public BaseState State { get; }

        public ForgottenPasswordStep(AuthenticateState state, INavigationMediator navigationMediator)
        {
            // The callbacks are bound before State is assigned. They only read State when invoked,
            // and by then the constructor has finished.
            StepViewModel = new ForgottenPasswordViewModel(navigationMediator, OnBack, OnContinue);
            State = state;
        }
        
        public void OnContinue()
        {
            State.ResetApplication();
        }
        
        public void OnBack()
        {
            State.NavigateBack();
        }
    }
}
