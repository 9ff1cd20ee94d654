/*
 * Runs the email verification stage. It opens on a code-entry step seeded with the address from
 * the incoming view model, then serves three user actions: submit the code, resend it, or change
 * the address. Each action is a lambda handed to the navigation mediator's TryNavigationAction.
 * The lambda returns a TransitionIntent from the step read before the work to the step chosen
 * after, or null for no intent. A successful submission registers a local credential from the
 * returned assurance token and then finalises the state. Business errors pass through an override
 * that drops same-page transitions and can substitute a max-attempts step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

namespace pribeRel.Presentation.States
{
    /// <summary>
    /// State for performing the email verification process
    /// </summary>
    public class EmailVerificationState : BaseState
    {
        private readonly IEmailVerificationComponent _emailVerificationComponent;

        public EmailVerificationState(IStateContext stateContext, IEmailVerificationComponent emailVerificationComponent, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _emailVerificationComponent = emailVerificationComponent;
        }

        /// <summary>
        /// The address comes from whichever of the two known view model types arrives:
        /// CaptureEmailViewModel through GetEmailAddress(), or CaptureEmailVerificationViewModel
        /// through EmailAddress. Any other type, or null, gives the step a null address.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            string emailAddress = null;
            if (viewModel is CaptureEmailViewModel captureEmailViewModel)
            {
                emailAddress = captureEmailViewModel.GetEmailAddress();
            }
            else if (viewModel is CaptureEmailVerificationViewModel emailVerificationViewModel)
            {
                emailAddress = emailVerificationViewModel.EmailAddress;
            }

            return new CaptureEmailVerificationStep(this, StateContext.NavigationMediator, emailAddress);
        }

        /// <summary>
        /// Returns void; the work is the lambda handed to TryNavigationAction. A null result, or
        /// one naming the step captured before submitting, yields null so no intent is produced.
        /// </summary>
        public void SubmitVerificationCodeAsync(CaptureEmailVerificationViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;
                try
                {
                    currentStep = GetCurrentStep();
                    StepInfo result = await SubmitVerificationCode(viewModel);

                    if (result == null || result.Step == currentStep)
                    {
                        return null;
                    }

                    return new TransitionIntent(currentStep, result);
                }
                catch (Exception e)
                {
                    // Any exception clears the form, including the BusinessException wrapping done
                    // in SubmitVerificationCode. The current step is read again because the
                    // try-block assignment never happened if GetCurrentStep itself threw.
                    viewModel.ResetForm();
                    currentStep = GetCurrentStep();
                    StepInfo result = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, result);
                }
            });
        }

        /// <summary>
        /// The submit call sits outside the try, so its exceptions reach the caller's catch
        /// unwrapped. Failures in the later steps, credential registration and finalising, reach
        /// the caller as a BusinessException.
        /// </summary>
        private async Task<StepInfo> SubmitVerificationCode(CaptureEmailVerificationViewModel viewModel)
        {
            BusinessResult<EmailVerificationResponseModel> response = await _emailVerificationComponent.SubmitEmailVerificationAsync(StateContext.Mapper.Map<CaptureEmailVerificationModel>(viewModel));
            if (!response.Successful)
            {
                viewModel.ResetForm();
                // The form is cleared before the override picks a destination, which may be null,
                // meaning stay on this page.
                return await TransitionOnBusinessErrorAsync(response.Error);
            }

            try
            {
                if (await LocalCredentialComponent.RegisterCredentialAsync(response.Response.PoiAssuranceToken))
                {
                    StepInfo step = await FinaliseStateAsync(viewModel);
                    return step;
                }

                // A false registration throws a plain Exception, which the last catch turns into
                // EmailVerificationFailed.
                throw new Exception("Register Credential failed");
            }
            catch (BusinessException e)
            {
                // The code is compared as a string against the enum name. A max-attempts
                // BusinessException is rethrown unchanged; any other BusinessException is wrapped
                // as EmailVerificationFailed around the original.
                if (e.Code == BusinessExceptionCode.EmailVerificationMaxAttempts.ToString())
                {
                    throw;
                }

                throw new BusinessException(BusinessExceptionCode.EmailVerificationFailed, e);
            }
            catch (Exception e)
            {
                throw new BusinessException(BusinessExceptionCode.EmailVerificationFailed, e);
            }
        }

        public void ResendVerificationCodeAsync(CaptureEmailVerificationViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;
                try
                {
                    // Clearing first means the entered code is discarded on every path, including
                    // a successful resend.
                    viewModel.ResetForm();
                    currentStep = GetCurrentStep();

                    BusinessResult<BusinessTaskResponseModel> resendResult = await _emailVerificationComponent.ResendEmailVerificationCodeAsync();
                    if (!resendResult.Successful)
                    {
                        StepInfo errorStep = await TransitionOnBusinessErrorAsync(resendResult.Error);

                        if (errorStep == null || currentStep == errorStep.Step)
                        {
                            return null;
                        }

                        // Only show StepInfo from the transition, but still keep the TransitionIntent so that the Command associated with it gets raised in the UI with also the corresponding error
                        ShowStep(errorStep.Step, errorStep.Command);
                        return new TransitionIntent(currentStep, errorStep);
                    }

                    // On success a ResentEmailVerificationCodeStep is shown as confirmation.
                    StepInfo nextStep = ShowStep(new ResentEmailVerificationCodeStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, nextStep);
                }
                catch (Exception e)
                {
                    currentStep = GetCurrentStep();

                    StepInfo nextStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, nextStep);
                }
            });
        }

        /// <summary>
        /// On success the state is finalised with no view model, ending email verification. A null
        /// error destination yields null; the override already returns null when the step type
        /// would not change.
        /// </summary>
        public void ChangeEmailAddressAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    BusinessResult<PoiResponseModel> getPoiResult = await _emailVerificationComponent.ChangeEmailAsync();
                    if (!getPoiResult.Successful)
                    {
                        StepInfo errorStep = await TransitionOnBusinessErrorAsync(getPoiResult.Error);

                        if (errorStep == null)
                        {
                            return null;
                        }

                        ShowStep(errorStep.Step, errorStep.Command);

                        return new TransitionIntent(GetCurrentStep(), errorStep);
                    }

                    IStep currentStep = GetCurrentStep();
                    StepInfo emailVerificationProcessRestartedStep = await FinaliseStateAsync();

                    return new TransitionIntent(currentStep, emailVerificationProcessRestartedStep);
                }
                catch (Exception e)
                {
                    IStep currentStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, errorStep);
                }
            });
        }

        /// <summary>
        /// The top entry is peeked before the base handler runs, so the comparison is between the
        /// page shown before the error and the base's chosen destination. Matching types give null.
        /// Otherwise, non-empty mapped messages replace the base destination with a fresh StepInfo
        /// around a MaxAttemptsReachedStep.
        /// </summary>
        protected override async Task<StepInfo> TransitionOnBusinessErrorAsync(BusinessErrorModel error)
        {
            StepInfo step = TransitionHistory.Peek();
            StepInfo transitionedStep = await base.TransitionOnBusinessErrorAsync(error);
            if (step.Step.GetType() == transitionedStep.Step.GetType())
            {
                return null;
            }

            IEnumerable<PageMessage> messages = StateContext.Mapper.Map<IEnumerable<PageMessage>>(error.Messages);
            IStep stepBeforeTransition = GetStepBeforeTransition(messages);

            return stepBeforeTransition != null ? new StepInfo(stepBeforeTransition) : transitionedStep;
        }

        private IStep GetStepBeforeTransition(IEnumerable<PageMessage> messages)
        {
            if (messages == null || !messages.Any())
            {
                return null;
            }

            // Example: messages of type "Warning" then "ERROR" select the second, because the type
            // is lowercased before comparing with "error". When no message is an error, the first
            // is used. Null or empty input returned null above.
            PageMessage errorMessage = messages.FirstOrDefault(msg => "error".Equals(msg.Type.ToLower())) ?? messages.First();
            return new MaxAttemptsReachedStep(this, StateContext.NavigationMediator, new PresentationError(errorMessage.Code, errorMessage.Title, errorMessage.Description));
        }
    }
}
