/*
 * Drives the facial verification journey. It runs from an intro step to a liveness step, fed with
 * the validation link, token and streaming URL returned when the process starts, then to a photo
 * review step. It ends on a verified alert or on an alert chosen by error type. Each public action
 * is a lambda passed to the navigation mediator's TryNavigationAction that returns a
 * TransitionIntent, or null for none, and sends any exception to OnExceptionAsync. The cancel and
 * dashboard actions set the shared process information's CurrentResource to an empty string before
 * finalising, and no resumable error destination is offered.
 */
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.FacialVerification;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.Alerts;
using pribeRel.Presentation.Steps.FacialVerification;
using pribeRel.Presentation.Steps.FacialVerificationIntro;

namespace pribeRel.Presentation.States
{
    public class FacialVerificationState : BaseState
    {
        /// <summary>
        /// Shared process information. Its CurrentProcess.CurrentResource is emptied by the
        /// dashboard, the two cancel paths and the dead-end error path of photo submission.
        /// </summary>
        private readonly IProcessInformation _processInformation;

        private readonly IFacialVerificationProcessComponent _facialVerificationProcessComponent;

        private readonly IPoiComponent _poiComponent;

        public FacialVerificationState(IStateContext stateContext,
            IProcessInformation processInformation,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent,
            IFacialVerificationProcessComponent facialVerificationProcessComponent,
            IPoiComponent poiComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _processInformation = processInformation;
            _facialVerificationProcessComponent = facialVerificationProcessComponent;
            _poiComponent = poiComponent;
        }

        /// <summary>
        /// Every entry into this state starts on the intro step; the incoming view model is
        /// ignored.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new FacialVerificationIntroActionableStep(StateContext.NavigationMediator, this);
        }

        /// <summary>
        /// Maps the intro view model to a start request. The current step is read only after the
        /// awaited start call. A failed start goes through the type-based override below, and a
        /// null or same-step result yields no intent.
        /// </summary>
        public void StartFacialVerification(FacialVerificationIntroViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    FacialVerificationProcessBusinessRequestModel facialVerificationRequest = this.StateContext.Mapper.Map<FacialVerificationProcessBusinessRequestModel>(viewModel);
                    BusinessResult<FacialVerificationProcessBusinessResponseModel> facialVerificationStartResult = await _facialVerificationProcessComponent.StartFacialVerificationProcessAsync(facialVerificationRequest);

                    IStep currentStep = GetCurrentStep();

                    if (!facialVerificationStartResult.Successful)
                    {
                        StepInfo stepInfo = await TransitionOnBusinessErrorAsync(facialVerificationStartResult.Error);
                        if (stepInfo == null || currentStep == stepInfo.Step)
                        {
                            return null;
                        }
                        return new TransitionIntent(currentStep, stepInfo);
                    }

                    // The liveness step is handed the response's ValidationLink, Token and
                    // StreamingURL so the capture can be performed and later validated.
                    StepInfo nextStep = ShowStep(new FacialVerificationLivenessActionableStep(StateContext.NavigationMediator, this, facialVerificationStartResult.Response.ValidationLink, facialVerificationStartResult.Response.Token, facialVerificationStartResult.Response.StreamingURL));
                    return new TransitionIntent(currentStep, nextStep);
                }
                catch (System.Exception e)
                {
                    IStep currentStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, errorStep);
                }
            });
        }

        /// <summary>
        /// Handles the liveness outcome. IsFailure is checked before IsError, so a view model
        /// flagged as both shows the failure alert. An error is logged as a warning with its
        /// content, title and error code before its own alert is shown.
        /// </summary>
        public void CompleteLiveness(
            FacialVerificationLivenessViewModel viewModel,
            ResourceLink validationLink)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    if (viewModel.IsFailure)
                    {
                        IStep specificFailureStep = new FacialVerificationLivenessFailureAlertStep(this, StateContext.NavigationMediator, viewModel.Failure);
                        StepInfo livenessFailureAlertStep = ShowStep(specificFailureStep);

                        return new TransitionIntent(GetCurrentStep(), livenessFailureAlertStep);
                    }

                    if (viewModel.IsError)
                    {
                        StateContext.Logger.Warning($"An error has occurred when connecting liveness sdk : {viewModel.Error.Content} title : {viewModel.Error.Title}", viewModel.Error.ErrorCode);
                        IStep specificErrorStep = new FacialVerificationLivenessErrorAlertStep(this, StateContext.NavigationMediator, viewModel.Error);
                        StepInfo livenessErrorAlertStep = ShowStep(specificErrorStep);

                        return new TransitionIntent(GetCurrentStep(), livenessErrorAlertStep);
                    }

                    // The review step gets the preview image, the validation link passed in and
                    // the token from the view model. It is wrapped in a StepInfo directly, not
                    // passed through ShowStep as the alert branches are.
                    StepInfo reviewPhotoStep = new StepInfo(new FacialVerificationReviewPhotoActionableStep(StateContext.NavigationMediator, this, viewModel.EncodedImagePreview, validationLink, viewModel.Token));

                    return new TransitionIntent(GetCurrentStep(), reviewPhotoStep);
                }
                catch (System.Exception e)
                {
                    IStep currentStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, errorStep);
                }
            });
        }

        protected override Task<StepInfo> GetResumableErrorDestination()
        {
            // The error received on the facial verification journey cannot be dealt within a resumable manner, that means we clear the history so the app return to the @Dashboard
            return Task.FromResult((StepInfo)null);
        }

        /// <summary>
        /// The alert is chosen by the error's runtime type, in this order:
        /// FacialVerificationMatchFailedError, then FacialVerificationMaxAttemptsError, else a
        /// generic verified-error alert. Each branch passes the title, description and code taken
        /// from ErrorMessage and returns the result of ShowStep.
        /// </summary>
        protected override async Task<StepInfo> TransitionOnBusinessErrorAsync(BusinessErrorModel error)
        {
            // take the first error.. not using messages array
            string errorCode = error.ErrorMessage.Code;
            string errorTitle = error.ErrorMessage.Title;
            string errorDescription = error.ErrorMessage.Description;

            if (error is FacialVerificationMatchFailedError)
            {
                return ShowStep(new FacialVerificationPhotoVerifiedMatchFailedAlertStep(this, StateContext.NavigationMediator, errorTitle, errorDescription, errorCode));
            }

            if (error is FacialVerificationMaxAttemptsError)
            {
                return ShowStep(new FacialVerificationPhotoVerifiedMatchFailedMaxAttemptsAlertStep(this, StateContext.NavigationMediator, errorTitle, errorDescription, errorCode));
            }

            return ShowStep(new FacialVerificationPhotoVerifiedErrorAlertStep(this, StateContext.NavigationMediator, errorTitle, errorDescription, errorCode));
        }

        /// <summary>
        /// Validates the reviewed photo's token against the given link. Success shows the
        /// photo-verified alert, and failure goes through the override above. A null or same-step
        /// failure result yields no intent.
        /// </summary>
        public void SubmitFacialVerification(FacialVerificationReviewPhotoViewModel viewModel, ResourceLink link)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    FacialVerificationValidationBusinessRequestModel facialVerificationValidationBusinessRequest = this.StateContext.Mapper.Map<FacialVerificationValidationBusinessRequestModel>(viewModel);
                    BusinessResult<FacialVerificationValidationBusinessResponseModel> response = await _facialVerificationProcessComponent.ValidateFacialVerificationTokenAsync(facialVerificationValidationBusinessRequest, link);

                    IStep currentStep = GetCurrentStep();

                    if (!response.Successful)
                    {
                        StepInfo stepInfo = await TransitionOnBusinessErrorAsync(response.Error);
                        if (stepInfo == null || currentStep == stepInfo.Step)
                        {
                            return null;
                        }
                        return new TransitionIntent(currentStep, stepInfo);
                    }

                    IStep specificStep = new FacialVerificationPhotoVerifiedAlertStep(this, StateContext.NavigationMediator);
                    StepInfo nextStep = ShowStep(specificStep);

                    return new TransitionIntent(currentStep, nextStep);
                }
                catch (System.Exception e)
                {
                    StepInfo step = await OnExceptionAsync(e);

                    // Only a RecoverableDeadEndErrorStep destination clears the current resource;
                    // other error destinations leave it as it was. The origin step is read only
                    // after OnExceptionAsync has run.
                    if (step.Step is RecoverableDeadEndErrorStep)
                    {
                        _processInformation.CurrentProcess.CurrentResource = string.Empty;
                    }

                    return new TransitionIntent(GetCurrentStep(), step);
                }
            });
        }

        /// <summary>
        /// Builds a fresh intro step without ShowStep, so a new liveness attempt begins again from
        /// the intro page.
        /// </summary>
        public void RestartLiveness()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    StepInfo facialVerificationIntro = new StepInfo(new FacialVerificationIntroActionableStep(StateContext.NavigationMediator, this));

                    return new TransitionIntent(GetCurrentStep(), facialVerificationIntro);
                }
                catch (System.Exception e)
                {
                    IStep currentPageStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentPageStep, errorStep);
                }
            });
        }

        /// <summary>
        /// Captures the current step info before GoBack, then resets the previous step's view model
        /// before it is shown again. The command turns Action into Back and passes any other
        /// through; for example, a step shown with Command.NotNow leaves with NotNow.
        /// </summary>
        public override void NavigateBack()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                StepInfo currentStep;
                try
                {
                    currentStep = GetCurrentStepInfo();
                    var previousStep = GoBack();

                    previousStep.Step.ViewModel.Reset();

                    return new TransitionIntent(currentStep.Step, previousStep.Step, currentStep.Command == Command.Action ? Command.Back :  currentStep.Command);
                }
                catch (System.Exception e)
                {
                    IStep currentPageStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentPageStep, errorStep);
                }
            });
        }

        /// <summary>
        /// Opens a fixed help page through LaunchUrl; no navigation intent is produced.
        /// </summary>
        public void OnHelpClicked()
        {
            LaunchUrl("https://www.identity-app.example/verifymyphoto");
        }

        /// <summary>
        /// Clears the resource and captures the current step info before finalising. That step's
        /// command is reused for the intent to the finalised destination.
        /// </summary>
        public void GoToDashboard()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;
                try
                {
                    _processInformation.CurrentProcess.CurrentResource = string.Empty;
                    StepInfo cancelStepInfo = GetCurrentStepInfo();

                    currentStep = cancelStepInfo.Step;

                    StepInfo cancelState = await FinaliseStateAsync();

                    return new TransitionIntent(currentStep, cancelState.Step, cancelStepInfo.Command);
                }
                catch (System.Exception e)
                {
                    currentStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, errorStep);
                }
            });
        }

        public void CancelFacialVerification()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    _processInformation.CurrentProcess.CurrentResource = string.Empty;
                    StepInfo cancelState = await FinaliseStateAsync();

                    // The command depends on the entry LINQ Last() returns from TransitionHistory:
                    // Back when it is a DashboardStep, NotNow otherwise.
                    bool navigateToDashboardStep = TransitionHistory.Last().Step is Contract.Steps.Dashboard.DashboardStep;
                    return new TransitionIntent(GetCurrentStep(), cancelState.Step, navigateToDashboardStep ? Command.Back : Command.NotNow);
                }
                catch (System.Exception e)
                {
                    IStep currentPageStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentPageStep, errorStep);
                }
            });
        }

        public void CancelOnMaxAttemptsFacialVerification()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The POI is fetched with AccountAssured first and the result is discarded. If
                    // this call throws, the catch runs before the resource is cleared or the state
                    // finalised. The rest matches CancelFacialVerification.
                    await _poiComponent.GetPoiAsync(AuthenticationType.AccountAssured);
                    _processInformation.CurrentProcess.CurrentResource = string.Empty;
                    StepInfo cancelState = await FinaliseStateAsync();

                    bool navigateToDashboardStep = TransitionHistory.Last().Step is Contract.Steps.Dashboard.DashboardStep;
                    return new TransitionIntent(GetCurrentStep(), cancelState.Step, navigateToDashboardStep ? Command.Back : Command.NotNow);
                }
                catch (System.Exception e)
                {
                    IStep currentPageStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentPageStep, errorStep);
                }
            });
        }
    }
}
