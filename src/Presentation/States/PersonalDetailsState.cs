/*
 * Drives the registration steps of onboarding. It chooses between a password step and a biometrics
 * offer, saves the password and logs in, then sends first name, last name and birth date to the
 * document component and records the identity it returns. CreateInitialStep must run first on an
 * unregistered device, because it captures the email address that both password handlers later
 * pass to RegisterUser. Each public handler hands an async lambda to the navigation mediator, and
 * that lambda returns a TransitionIntent from the current step to the next one. Any exception is
 * turned into a step by OnExceptionAsync instead of escaping.
 */
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.CapturePassword;
using pribeRel.Presentation.Contract.Steps.CapturePersonalDetails;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Services.Storage.Contract;
using System;
using System.Linq;

namespace pribeRel.Presentation.States
{
    public class PersonalDetailsState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;
        private readonly IIdentityComponent _identityComponent;
        private readonly IDevice _device;
        /// <summary>
        /// Set only by UseBiometricsAsync and read only by SetPasswordAsync; it stays false if the
        /// user reaches the plain password step without passing through that handler.
        /// </summary>
        private bool _useBiometrics;
        /// <summary>
        /// Kept between steps so the password handlers can register the user under it. It is null
        /// when the incoming view model is not a CaptureEmailVerificationViewModel, or when the
        /// device was already registered at start.
        /// </summary>
        private string _emailAddress;

        public PersonalDetailsState(
            IStateContext stateContext,
            ILocalCredentialComponent localCredentialComponent,
            IIdentityComponent identityComponent,
            IDocumentComponent documentComponent,
            IDevice device,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            IStorage memoryStorage,
            ILogShipperComponent logShipperComponent) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent)
        {
            _device = device;
            _documentComponent = documentComponent;
            _identityComponent = identityComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // A device that already has a local credential skips password setup and goes straight
            // to personal details.
            if (!LocalCredentialComponent.IsRegistered())
            {
                _emailAddress = (viewModel as CaptureEmailVerificationViewModel)?.EmailAddress;
                // Capabilities are checked in a fixed order and the first match wins. A device
                // reporting both FaceID and Fingerprint gets Face, and FaceUnlock alone maps to
                // Generic.
                var biometricType = _device.Capabilities.Contains(
                    DeviceCapability.TouchID)
                    ? BiometricType.Touch
                    : _device.Capabilities.Contains(
                    DeviceCapability.FaceID)
                    ? BiometricType.Face
                    : _device.Capabilities.Contains(
                    DeviceCapability.Fingerprint)
                    ? BiometricType.FingerPrint
                    : _device.Capabilities.Contains(
                    DeviceCapability.FaceUnlock)
                    ? BiometricType.Generic
                    : BiometricType.None;

                // Without any biometric capability the user is asked for a password directly;
                // otherwise the biometrics offer comes first. The cast to IStep gives both
                // branches of the conditional a common type.
                return biometricType == BiometricType.None
                    ? new CapturePasswordStep(this, StateContext.NavigationMediator)
                    : new SecureYourAccountStep(this, StateContext.NavigationMediator, biometricType) as IStep;
            }

            return new CapturePersonalDetailsStep(this, StateContext.NavigationMediator);
        }

        public void UseBiometricsAsync(bool useBiometrics)
        {
            // The choice is stored before navigating because it is only applied later, when
            // SetPasswordAsync completes the local credential.
            _useBiometrics = useBiometrics;
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    var showStep = ShowStep(new CapturePasswordStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, showStep);
                }
                catch (Exception ex)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void SetPasswordAsync(CapturePasswordViewModel capturePasswordViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var password = capturePasswordViewModel.PasswordInput.Value;

                    // The user is registered under the email captured in CreateInitialStep, then
                    // the credential is completed and used to log in, so personal details are
                    // captured with an active session. If any of these calls throws, the later
                    // calls in this block do not run and the catch shows the exception step.
                    _identityComponent.RegisterUser(_emailAddress);
                    LocalCredentialComponent.CompleteLocalCredential(password, _useBiometrics);
                    await LocalCredentialComponent.LoginUsingPasswordAsync(password);

                    var currentStep = GetCurrentStep();
                    var showStep = ShowStep(new CapturePersonalDetailsStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, showStep);
                }
                catch (Exception ex)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void SetPasswordWithBiometricAsync(CapturePasswordWithBiometricViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var password = viewModel.PasswordInput.Value;
                    var biometricsEnabled = viewModel.EnableBiometrics.Value;

                    // Here the biometrics flag comes from the view model rather than
                    // _useBiometrics, and the credential is completed before the user is
                    // registered, the reverse of the order in SetPasswordAsync.
                    LocalCredentialComponent.CompleteLocalCredential(password, biometricsEnabled);
                    _identityComponent.RegisterUser(_emailAddress);
                    await LocalCredentialComponent.LoginUsingPasswordAsync(password);

                    var currentStep = GetCurrentStep();
                    var showStep = ShowStep(new CapturePersonalDetailsStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, showStep);
                }
                catch (Exception ex)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void SetPersonalDetailsAsync(CapturePersonalDetailsViewModel model)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The view model's name and birth date getters are bundled into the request
                    // model sent to the document component.
                    var poi = new CapturePersonalDetailsModel(
                        model.GetFirstName(),
                        model.GetLastName(),
                        model.GetDateOfBirth());

                    var createPersonalDetailsResult = await _documentComponent.CreatePersonalDetailsAsync(poi);

                    // An unsuccessful result is not an exception. TransitionOnBusinessErrorAsync
                    // picks the step and command, which are rewrapped into a StepInfo so the
                    // transition still starts from the current step.
                    if (!createPersonalDetailsResult.Successful)
                    {
                        var transitionOnBusinessErrorAsync = await TransitionOnBusinessErrorAsync(createPersonalDetailsResult.Error);

                        return new TransitionIntent(
                            GetCurrentStep(),
                            new StepInfo(
                                transitionOnBusinessErrorAsync.Step,
                                transitionOnBusinessErrorAsync.Command));
                    }

                    var stepModel = UpdateIdentityAndReturnSuccessStep(createPersonalDetailsResult.Response);
                    return new TransitionIntent(
                        GetCurrentStep(),
                        ShowStep(stepModel));
                }
                catch (Exception ex)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(
                        currentStep,
                        stepInfo);
                }
            });
        }

        /// <summary>
        /// Stores the names and birth date returned by the document component, not the values the
        /// user typed, with the date passed as a short date string, then builds the success step.
        /// </summary>
        private IStep UpdateIdentityAndReturnSuccessStep(PersonalDetailsBusinessResponseModel poiResponseModel)
        {
            _identityComponent.UpdateIdentity(
                poiResponseModel.FirstName,
                poiResponseModel.LastName,
                poiResponseModel.BirthDate.ToShortDateString());

            // The step at the top of TransitionHistory is passed along to the success step.
            return new DocumentIdentitySuccessStep(
                this,
                StateContext.NavigationMediator,
                TransitionHistory.Peek().Step);
        }
    }
}
