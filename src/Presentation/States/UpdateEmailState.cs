/*
 * Runs the change-of-email flow in stages: a new address is submitted, and the service answers
 * with cancel, resend and submit links that are used to verify a code. Each public action wraps
 * its work in the navigation mediator's TryNavigationAction and returns a TransitionIntent.
 * Service failures become alert steps or inline page messages, chosen by error type or by mapped
 * code string, and exceptions go through OnExceptionAsync. Links from a response are carried in
 * VerifyEmailContext or written back into the current step, so later calls use the ones most
 * recently returned. The entry step is taken from TransitionHistory, and cancel, alert dismissal
 * and success lead back to it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Core;
using pribeRel.Core.Exceptions;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Steps.UpdateEmail;

namespace pribeRel.Presentation.States
{
    public class UpdateEmailState : BaseState
    {
        /// <summary>
        /// Service behind the update, change, resend, verify and cancel calls; every network action
        /// in this state goes through it.
        /// </summary>
        private readonly IUpdateEmailComponent _updateEmailComponent;
        /// <summary>
        /// Used only after a successful verification, to record the verified address.
        /// </summary>
        private readonly IIdentityComponent _identityComponent;
        
        public UpdateEmailState(IStateContext stateContext, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent, IUpdateEmailComponent updateEmail, IIdentityComponent identityComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent , logShipperComponent)
        {
            _updateEmailComponent = updateEmail;
            _identityComponent = identityComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // The as-cast yields null when the view model is not an UpdateEmailContext, and the
            // step then receives null.
            return new UpdateEmailStep(this, StateContext.NavigationMediator, viewModel as UpdateEmailContext);
        }

        public void NavigateToEntry()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStepInfo();
                    var entryStep = GetEntryStep();
                    // Leaves the flow from whichever step is current, alert or verify, and goes
                    // straight to the entry step.
                    return new TransitionIntent(currentStep.Step, entryStep.Step, Command.Back);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }

        /// <summary>
        /// Takes the last element of TransitionHistory in enumeration order, while the same-email
        /// path in SubmitEmailAsync uses Peek instead. RefreshViewModel is called on that step
        /// every time before it is returned, including on the success and cancel paths.
        /// </summary>
        private StepInfo GetEntryStep()
        {
            var entryStep = TransitionHistory.Last();
            entryStep.Step.RefreshViewModel();
            return entryStep;
        }

        public void SubmitEmailAsync (UpdateEmailViewModel viewModel, UpdateEmailContext updateContext)
        {
            // Messages are cleared before the request so that only errors from this submission
            // remain on the form.
            viewModel.Messages.Clear();
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                  
                    // The view model is mapped to the capture model and sent to the CreateLink
                    // held in the update context.
                    var observer = await _updateEmailComponent.UpdateEmailAsync(StateContext.Mapper.Map<CaptureUpdateEmailModel>(viewModel), updateContext.CreateLink);

                    if (!observer.Successful)
                    {
                        var errorMessage = observer.Error;
                        // A same-email error keeps the user on the form. After a two-second delay,
                        // its message is added to the step returned by Peek, and no intent is
                        // returned.
                        if (errorMessage is SameEmailErrorModel duplicateEmails)
                        {
                            var sameEmailStep = TransitionHistory.Peek();
                            await Task.Delay(2000);
                            sameEmailStep.Step.ViewModel.Messages.Add(new PageMessage()
                            { Type = duplicateEmails.ErrorMessage.Type, Description = duplicateEmails.ErrorMessage.Description });
                            return null;
                        }
                        var mappedErrorMessage = StateContext.Mapper.Map<PageMessage>(observer.Error.ErrorMessage);

                        IStep step = null;
                        // Other errors pick an alert by the mapped code string. This code gets
                        // NewEmailExistAlertStep, which receives both NavigateBack and
                        // NavigateToEntry; any other code gets UpdateEmailAlertStep with only
                        // NavigateToEntry.
                        if (mappedErrorMessage.Code == "51008 (422)")
                        {
                            step = new NewEmailExistAlertStep(NavigateBack, NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        }
                        else
                        {
                            step = new UpdateEmailAlertStep(NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        }
                        var newStepInfo = ShowStep(step);
                        return new TransitionIntent(GetCurrentStep(), newStepInfo);
                    }
                    // The three links from the response and the submitted address travel to the
                    // verify step in one context. Later resend, change, cancel and verify calls
                    // read them from there.
                    var verifyEmailContext = new VerifyEmailContext(observer.Response.CancelLink, observer.Response.ResendLink, observer.Response.SubmitLink,viewModel.NewEmail.Value);
                    var verifyStep = new VerifyUpdateEmailStep(this, StateContext.NavigationMediator, verifyEmailContext);
                    return new TransitionIntent(GetCurrentStep(), ShowStep(verifyStep, Command.Forward));
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }

        /// <summary>
        /// Sends the context's CancelLink to the change call and, on success, returns to the email
        /// entry step with the submit link from the response.
        /// </summary>
        public void ChangeUpdateEmailAsync(VerifyEmailContext verifyEmailContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var observer = await _updateEmailComponent.ChangeUpdateEmailAsync(verifyEmailContext.CancelLink);

                    if (!observer.Successful)
                    {
                        var errorMessage = StateContext.Mapper.Map<PageMessage>(observer.Error.ErrorMessage);
                        var errorStep = new UpdateEmailAlertStep(NavigateToEntry, StateContext.NavigationMediator, errorMessage);
                        var newStepInfo = ShowStep(errorStep);
                        return new TransitionIntent(GetCurrentStep(), newStepInfo);
                    }

                    // GoBack must yield the UpdateEmailStep; otherwise the as-cast gives null, the
                    // next line throws, and the catch turns that into an exception step. The
                    // step's context takes the new submit link and its view model is reset before
                    // the Back transition.
                    var emailStepInfo = GoBack();
                    var stepInfo = emailStepInfo.Step as UpdateEmailStep;
                    stepInfo.UpdateEmailContext(observer.Response.SubmitEmailLink);
                    stepInfo.StepViewModel.Reset();

                    return new TransitionIntent(GetCurrentStep(), emailStepInfo.Step, Command.Back);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }

        public void ResendCodeAsync(VerifyUpdateEmailViewModel viewModel, VerifyEmailContext verifyEmailContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The form is reset before the request, so it is cleared whether the resend
                    // succeeds or fails.
                    viewModel.ResetForm();

                    // Captured before the await. On success it must be a VerifyUpdateEmailStep,
                    // whose context then takes the resend response.
                    var currentStep = GetCurrentStep();
                    var observer = await _updateEmailComponent.ResendEmailVerificationCodeAsync(verifyEmailContext.ResendLink);

                    if (!observer.Successful)
                    {
                        var mappedErrorMessage = StateContext.Mapper.Map<PageMessage>(observer.Error.ErrorMessage);
                        IStep errorStep = null;
                        // The resend path matches a different code string from the submit path for
                        // the NewEmailExistAlertStep case.
                        if (mappedErrorMessage.Code == "52004 (422)") {
                            errorStep = new NewEmailExistAlertStep (NavigateBack, NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        } else {
                            errorStep = new UpdateEmailAlertStep (NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        }
                        var newStepInfo = ShowStep (errorStep);
                        return new TransitionIntent (GetCurrentStep (), newStepInfo);
                    }
                    var step = currentStep as VerifyUpdateEmailStep;
                    step.UpdateEmailContext(observer.Response);

                    // A ResendVerificationCodeStep is shown over the verify step, and the verify
                    // step stays the from-step of the intent.
                    var newVerifyStep = ShowStep(new ResendVerificationCodeStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, newVerifyStep);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }

        public void SubmitVerificationCodeAsync(VerifyUpdateEmailViewModel viewModel, VerifyEmailContext verifyEmailContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var verifyStep = GetCurrentStep();
                    // The address comes from the context rather than the form, so the code is
                    // checked against the address submitted earlier.
                    var captureVerifyUpdateEmailModel = new CaptureVerifyUpdateEmailModel(verifyEmailContext.EmailAddress, viewModel.VerificationCode.Value);
                    var observer = await _updateEmailComponent.SubmitEmailVerificationAsync (captureVerifyUpdateEmailModel, verifyEmailContext.SubmitLink);

                    if (!observer.Successful)
                    {
                        // The code entry is reset on every failure, including the inline-message
                        // case below.
                        viewModel.ResetForm();
                        var mappedErrorMessage = StateContext.Mapper.Map<PageMessage>(observer.Error.ErrorMessage);
                        IStep step = null;
                        // There are four outcomes by mapped code: the existing-email alert, an
                        // inline message on the verify step with no intent returned, a
                        // MaxAttemptsReachedForVariationStep built from a PresentationError, or
                        // the generic alert.
                        if (mappedErrorMessage.Code == "51008 (422)")
                        {
                            step = new NewEmailExistAlertStep(NavigateBack, NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        }
                        else if (mappedErrorMessage.Code == "31139 (422)")
                        {
                            verifyStep.ViewModel.Messages.Add(new PageMessage()
                            { Type = mappedErrorMessage.Type, Description = mappedErrorMessage.Description, Title = mappedErrorMessage.Title, Code = mappedErrorMessage.Code });
                            return null;
                        }
                        else if (mappedErrorMessage.Code == "31140 (422)")
                        {
                            var presentationError = new PresentationError(mappedErrorMessage.Code, mappedErrorMessage.Title, mappedErrorMessage.Description);
                            step = new MaxAttemptsReachedForVariationStep(this, StateContext.NavigationMediator, presentationError);
                        }
                        else {
                            step = new UpdateEmailAlertStep(NavigateToEntry, StateContext.NavigationMediator, mappedErrorMessage);
                        }
                        var newStepInfo = ShowStep(step);
                        return new TransitionIntent(GetCurrentStep(), newStepInfo);
                    }

                    // The new address is written to the identity component only after the service
                    // accepts the code.
                    _identityComponent.UpdateEmail(verifyEmailContext.EmailAddress);
                    // The success step receives the entry step, refreshed by GetEntryStep,
                    // together with the verify step.
                    var stepInfo = ShowStep(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, GetEntryStep().Step, verifyStep));

                    return new TransitionIntent(verifyStep, stepInfo);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }
            
        /// <summary>
        /// Best-effort cancel: failures and exceptions are only logged, and the user is taken to
        /// the entry step in every case.
        /// </summary>
        public void CancelUpdateEmailAsync (VerifyEmailContext verifyEmailContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () => {
                try {
                    var observer = await _updateEmailComponent.CancelUpdateEmailAsync(verifyEmailContext.CancelLink);

                    if (!observer.Successful) {
                        var errorMessage = observer.Error.ErrorMessage;
                        StateContext.Logger.Warning($"We are unable to cancel email update : {errorMessage.Description} eror code : {errorMessage.Code}", nameof(CancelUpdateEmailAsync));
                    }
                } catch (Exception e) {
                    // Exceptions that are not a CodedException are logged under the fixed code
                    // IVE000001.
                    StateContext.Logger.Error($"We are unable to cancel email update : {e.Message}", e, (e as CodedException)?.Code ?? "IVE000001", false, nameof(CancelUpdateEmailAsync));
                }
                return new TransitionIntent (GetCurrentStep (), GetEntryStep());
            });
        }

    }
}
