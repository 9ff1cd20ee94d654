/*
 * Handles sign-out by resetting the transition history so that, at most, the step the logout came
 * from is left on it. It then shows the logout step, with one exception. If the session's
 * authenticated context is an ExpiredContext whose reason is ChangedDetected, the logout step is
 * skipped. In that case FinaliseStateAsync goes straight to the repository's initial step.
 */
namespace pribeRel.Presentation.States
{
    using System.Threading.Tasks;

    using Business.Contract.Common.Session;

    using Contract.Transition;

    using Steps;

    public class LogoutState : BaseState
    {
        /// <summary>
        /// Read on each BeginStateAsync to choose the path, and handed to LogoutStep.
        /// </summary>
        private readonly ISession _currentSession;
        
        public LogoutState(
            IStateContext stateContext,
            Business.Contract.Component.IDeviceRegistrationComponent deviceRegistrationComponent,
            Business.Contract.Component.ILocalCredentialComponent localCredentialComponent,
            Business.Contract.Component.ILogShipperComponent logShipperComponent, 
            ISession currentSession) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent)
        {
            _currentSession  = currentSession;
        }

        public override Task<Contract.States.StepInfo> BeginStateAsync(Contract.States.StepInfo currentStep, Command command,
            Contract.IViewModel viewModel)
        {
            // Clearing first drops the back history of every earlier state, so back navigation
            // from here can reach only currentStep.
            TransitionHistory.Clear();

            if (currentStep != null)
            {
                TransitionHistory.Push(currentStep);
            }

            // Any other context type, or an ExpiredContext with another reason, falls through and
            // shows the logout step.
            if (_currentSession.AuthenticatedContext is ExpiredContext replacedExpiryContext && replacedExpiryContext.ExpiryReason == LogoutReason.ChangedDetected)
            {
                // FinaliseStateAsync ignores both viewModel and command and always returns the
                // repository's initial step.
                return FinaliseStateAsync(viewModel, command);
            }

            var step = CreateInitialStep(viewModel);

            // The step is built synchronously, so the result is wrapped in a completed task.
            return Task.FromResult(ShowStep(step));
        }

        protected override Contract.IStep CreateInitialStep(Contract.IViewModel viewModel) => new LogoutStep(this, StateContext.NavigationMediator, _currentSession);

        public override async Task<Contract.States.StepInfo> FinaliseStateAsync(
            Contract.IViewModel viewModel = null,
            Contract.Transition.Command command = Command.Replace)
        {
            return await StateContext.StepRepository.GetInitialStepAsync();
        }
    }
}
