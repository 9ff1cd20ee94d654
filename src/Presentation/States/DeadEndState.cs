/*
 * Shows a terminal error screen: entering the state wipes the transition history and displays a
 * DeadEndStep built from the incoming view model, and the state refuses to be finalised.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

namespace pribeRel.Presentation.States
{
    public class DeadEndState : BaseState
    {
        public DeadEndState(
            IStateContext stateContext,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILocalCredentialComponent localCredentialComponent,
            ILogShipperComponent logShipperComponent
        ) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
        }

        public override Task<StepInfo> BeginStateAsync(StepInfo currentStep, Command command, IViewModel viewModel)
        {
            // Clearing first leaves no earlier step in the history to return to from the dead end.
            TransitionHistory.Clear();
            
            // Completes synchronously, and Task.FromResult only wraps the shown step to fit the
            // asynchronous override.
            return Task.FromResult(ShowStep(CreateInitialStep(viewModel), command));
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // The view model must be a PresentationError; any other type makes this cast throw
            // InvalidCastException.
            return new DeadEndStep(this, StateContext.NavigationMediator, (PresentationError) viewModel);
        }

        public override Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Finalise)
        {
            // Finalising is refused outright, so this state cannot be left through
            // FinaliseStateAsync.
            throw new NotSupportedException();
        }
    }
}
