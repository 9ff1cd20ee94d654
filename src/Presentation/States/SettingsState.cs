/*
 * Runs the settings screen. It builds the settings step from the device's biometric capability and
 * the saved preference, then navigates from there to logout or reset confirmation, the dashboard,
 * or the change-password flow. BeginSettings sets whether updates are allowed before the state
 * begins. That flag is read when the settings step is built and again by the change-password and
 * biometrics handlers. Each navigation handler queues an async lambda on the navigation mediator
 * that produces a TransitionIntent, with exceptions routed through OnExceptionAsync.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using System.Linq;
using pribeRel.Presentation.Steps.Dashboard;
using pribeRel.Services.Dependency.Contract;

namespace pribeRel.Presentation.States
{
    public class SettingsState : BaseState
    {
        private readonly IDependencyService _dependencyService;
        private readonly IDevice _device;
        /// <summary>
        /// The same instance that is passed to the base class, kept here to read and write the
        /// biometrics preference.
        /// </summary>
        private readonly ILocalCredentialComponent _localCredentialComponent;

        /// <summary>
        /// Defaults to true, so a state begun through BeginStateAsync directly, rather than through
        /// BeginSettings, allows updates.
        /// </summary>
        private bool _allowUpdates = true;

        public SettingsState(
            IStateContext stateContext,
            IDevice device,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent,
            IDependencyService dependencyService)
            : base(
                stateContext,
                localCredentialComponent,
                deviceRegistrationComponent,
                logShipperComponent)
        {
            _dependencyService = dependencyService;
            _device = device;
            _localCredentialComponent = localCredentialComponent;
        }

        public async Task<StepInfo> BeginSettings(StepInfo currentStep = null, Command command = Command.Back, bool allowUpdates = true)
        {
            // Stored before BeginStateAsync runs because CreateInitialStep reads it when building
            // the settings step.
            _allowUpdates = allowUpdates;
            return await BeginStateAsync(currentStep, command, null);
        }

        public void Reset()
        {
            ResetApplication();
        }

        public void GoToLogout()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    var showStep = ShowStep(new LogoutConfirmationStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, showStep);
                }
                catch (Exception ex)
                {
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(GetCurrentStep(), stepInfo);
                }
            });
        }

        public void GoToReset()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    var showStep = ShowStep(new ResetConfirmationStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, showStep);
                }
                catch (Exception ex)
                {
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(GetCurrentStep(), stepInfo);
                }
            });
        }

        public void GoToDashboard()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The command of the current step info is reused for the transition, while the
                    // destination step comes from FinaliseStateAsync.
                    var currentState = GetCurrentStepInfo();
                    var from = currentState.Step;
                    var stepInfo = await FinaliseStateAsync();
                    return new TransitionIntent(from, stepInfo.Step, currentState.Command);
                }
                catch (Exception ex)
                {
                    var from = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(from, stepInfo);
                }
            });
        }

        public void GoToChangePassword()
        {
            // With updates disabled the call returns silently: no navigation is queued and no
            // error step is shown.
            if (!_allowUpdates)
            {
                return;
            }

            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var passwordState = _dependencyService.Resolve<ChangePasswordState>();
                    var from = GetCurrentStep();
                    // The change-password state starts from the step at the top of this state's
                    // history, which it receives as its current step.
                    var to = await passwordState.BeginStateAsync(TransitionHistory.Peek());
                    return new TransitionIntent(from, to);
                }
                catch (Exception ex)
                {
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(GetCurrentStep(), stepInfo);
                }
            });
        }

        public void SetBiometrics(bool enabled)
        {
            if (!_allowUpdates)
            {
                return;
            }

            // The preference is written straight to the credential component with no navigation.
            // Like change-password, it is blocked when updates are disallowed.
            _localCredentialComponent.BiometricsPreference = enabled;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new SettingsStep(
                this,
                StateContext.NavigationMediator,
                GetBiometricType(),
                this._localCredentialComponent.BiometricsPreference ?? true,
                _allowUpdates);
        }

        private BiometricType GetBiometricType()
        {
            // Uses the same precedence as PersonalDetailsState: TouchID, then FaceID, then
            // Fingerprint, then FaceUnlock as Generic. A device with none of these gets None.
            return _device.Capabilities.Contains(DeviceCapability.TouchID)
                ? BiometricType.Touch
                : _device.Capabilities.Contains(DeviceCapability.FaceID)
                    ? BiometricType.Face
                    : _device.Capabilities.Contains(DeviceCapability.Fingerprint)
                        ? BiometricType.FingerPrint
                        : _device.Capabilities.Contains(DeviceCapability.FaceUnlock)
                            ? BiometricType.Generic
                            : BiometricType.None;
        }
    }
}
