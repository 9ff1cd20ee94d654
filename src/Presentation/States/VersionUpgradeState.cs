/*
 * Shows a version upgrade prompt as its own state. Entering pushes the caller's step onto
 * TransitionHistory and shows a VersionUpgradeStep built from the VersionUpgradeContext passed in.
 * Finishing hands off to a BrowseStep for the context's upgrade link, while DismissOptionalUpgrade
 * records the dismissal with the version component and returns to the previous step.
 */
using System.Threading.Tasks;
using pribeRel.Core;
using pribeRel.Presentation.Contract;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.Browse;
using pribeRel.Presentation.Steps;
using pribeRel.Services.Crypto;
using System;
using pribeRel.Presentation.Contract.Steps.VersionUpgrade;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.States
{
    public class VersionUpgradeState : BaseState
    {
        public VersionUpgradeState(IStateContext stateContext, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {

        }
       
        public override Task<StepInfo> BeginStateAsync(StepInfo currentStep, Command command, IViewModel viewModel)
        {
            // The caller's step is pushed before the upgrade step is shown, which leaves it in
            // history for the GoBack in DismissOptionalUpgrade.
            TransitionHistory.Push(currentStep);
            var step = CreateInitialStep(viewModel);
            return Task.FromResult(ShowStep(step, command));
        }

        /// <summary>
        /// Create step to be displayed at the beginning of this state
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new VersionUpgradeStep(this, StateContext.NavigationMediator, (VersionUpgradeContext)viewModel);
        }

        public override Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Forward)
        {
            // Callers must pass a VersionUpgradeContext: the direct cast throws
            // InvalidCastException for any other type, and the default null fails when UpgradeLink
            // is read.
            return Task.FromResult(new StepInfo(new BrowseStep(this, new BrowseViewModel(((VersionUpgradeContext)viewModel ).UpgradeLink)), command));
        }

        public void DismissOptionalUpgrade()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    StateContext.VersionComponent.DismissUpgrade();
                   
                    var currentStepInfo = GetCurrentStepInfo();
                    var previousStepInfo = GoBack();
                    // The direction mirrors how the prompt was shown: a Forward entry returns with
                    // Back, and any other command, such as Back, is reused as it is.
                    return new TransitionIntent(currentStepInfo.Step, previousStepInfo.Step, currentStepInfo.Command == Command.Forward ? Command.Back : currentStepInfo.Command);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }
    }
}
