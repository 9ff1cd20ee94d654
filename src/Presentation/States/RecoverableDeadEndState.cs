/*
 * Shows a recoverable error screen and decides where the user goes once they continue. Starting
 * the state resets its history so that it holds only the step that was on screen when the error
 * arose, which lets going back return there. Continue either runs a follow-up action attached to
 * the error or finalises the state. Both paths, and any failure, end in a TransitionIntent handed
 * to the navigation mediator.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

namespace pribeRel.Presentation.States
{
    public class RecoverableDeadEndState : BaseState
    {
        public RecoverableDeadEndState(
            IStateContext stateContext,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent)
        {
        }

        public override Task<StepInfo> BeginStateAsync(
            StepInfo currentStep,
            Command command,
            IViewModel viewModel)
        {
            // Clearing first means steps from earlier in the history cannot be reached by going
            // back. A null currentStep leaves the history empty, so FinaliseStateAsync falls
            // through to the step repository.
            TransitionHistory.Clear();
            if (currentStep != null)
            {
                TransitionHistory.Push(currentStep);
            }

            var initialStep = CreateInitialStep(viewModel);

            return Task.FromResult(ShowStep(initialStep));
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // The view model must be a PresentationError or null; any other type makes this direct
            // cast throw an InvalidCastException.
            return new RecoverableDeadEndErrorStep(this, StateContext.NavigationMediator, (PresentationError) viewModel);
        }

        public void Continue(RecoverableDeadEndViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    if (stepViewModel != null)
                    {
                        // Only a PresentationErrorWithAction carries a follow-up: its Action
                        // supplies the next step, which is shown with Command.Back. A plain error
                        // or a null view model finalises the state instead.
                        var exception = stepViewModel.Exception as PresentationErrorWithAction;

                        if (exception != null)
                        {
                            var actionStep = exception.Action();
                            return new TransitionIntent(GetCurrentStep(), actionStep, Command.Back);
                        }
                    }
                    var stepInfo = await FinaliseStateAsync();
                    return new TransitionIntent(null, stepInfo);
                }
                catch (Exception ex)
                {
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(null, stepInfo);
                }
            });
        }

        //for Recoverable errors, back should always go back to the cause of the error.
        public override async Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Back)
        {
            if (CanGoBack()) { return GoBack(); }
            // With nothing to go back to, an unregistered device restarts at the repository's
            // initial step, and a registered one asks for the next step with no current step.
            return !LocalCredentialComponent.IsRegistered() ? await StateContext.StepRepository.GetInitialStepAsync() : await StateContext.StepRepository.GetNextStepAsync(null);
        }
    }
}
