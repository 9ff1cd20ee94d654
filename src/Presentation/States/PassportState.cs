/*
 * Runs the passport step of a step-based flow. It starts at an OCR intro step when the process has
 * the PassportOCR capability, and at a manual entry step otherwise. Each public action passes an
 * async lambda to NavigationMediator.TryNavigationAction. The lambda reads the current step, shows
 * or computes the next one and returns a TransitionIntent. Any exception goes through
 * OnExceptionAsync, so it still yields an intent. Scanned values become a result model that opens
 * a review or edit step, while submissions call the document component and end on a success step
 * or an error path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Steps.Passport;

namespace pribeRel.Presentation.States
{
    /// <summary>
    /// Inherits from BaseState, whose constructor takes the credential, device registration and log
    /// shipper components as well as the state context.
    /// </summary>
    public class PassportState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;
        private readonly IProcessInformation _processInformation;
        /// <summary>
        /// Checked again on every read, so it follows the current contents of the process
        /// capabilities rather than a value cached at construction.
        /// </summary>
        private bool IsOCREnabled => _processInformation.Capabilities.Contains(Capability.PassportOCR);

        #region Constructors

        public PassportState(
            IStateContext stateContext, 
            IDocumentComponent documentComponent, 
            IProcessInformation processInformation, 
            IDeviceRegistrationComponent deviceRegistrationComponent, 
            ILocalCredentialComponent localCredentialComponent, 
            ILogShipperComponent logShipperComponent)
            : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _documentComponent = documentComponent;
            _processInformation = processInformation;
        }
        
        #endregion

        #region Methods
        
        /// <summary>
        /// The cast to IStep gives both branches of the conditional a common type; without it the
        /// two concrete step types could not be combined.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return IsOCREnabled 
                ? (IStep)new PassportOCRIntroStep(this, StateContext.NavigationMediator) 
                : new PassportDocumentManualEditActionableStep(this, StateContext.NavigationMediator);
        }

        /// <summary>
        /// Returns void even though the name ends in Async; the async work runs inside the lambda
        /// given to the mediator. It opens the OCR edit step with the review view model so its
        /// captured values can be corrected.
        /// </summary>
        public void EditPassportDetailsAsync(PassportDocumentReviewViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The current step is read before ShowStep so that the intent records the step
                    // being left.
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = ShowStep(new PassportDocumentOCREditActionableStep(this, viewModel));
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }

        /// <summary>
        /// Shared by both submit actions; the generic parameter lets the review path pass a
        /// callback typed to its own view model. Every outcome becomes a StepInfo. A business error
        /// goes to the callback if one is given, and otherwise to TransitionOnBusinessErrorAsync.
        /// Exceptions go to OnExceptionAsync.
        /// </summary>
        private async Task<StepInfo> SubmitPassportDetailsBaseAsync<T>(T stepViewModel, Func<T, Business.Contract.BusinessResult<Business.Contract.Model.PassportDocumentBusinessResponseModel>, StepInfo> errorCallback = null) where T : PassportDocumentViewModel
        {
            try
            {
                // Builds the business model from the current value of each field; the date of
                // birth goes through GetDateTime rather than Value.
                var model = new Business.Contract.Model.PassportModel(stepViewModel.GivenName.Value, stepViewModel.FamilyName.Value, stepViewModel.PassportNumber.Value, stepViewModel.Gender.Value, stepViewModel.DateOfBirth.GetDateTime(), stepViewModel.ConsentProvided.Value);
            
                var result = await _documentComponent.CreatePassportDetailsAsync(model);

                if (result.HasError)
                {
                    if (errorCallback != null)
                    {
                        return errorCallback(stepViewModel, result);
                    }

                    // Only reached when there is no callback; the callback path records the failed
                    // attempt itself.
                    stepViewModel.OnFailedSubmissionAttempt();
                    return await TransitionOnBusinessErrorAsync(result.Error);
                }

                // The success step receives the step at the top of TransitionHistory, read with
                // Peek, so the history is left unchanged.
                return new StepInfo(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, TransitionHistory.Peek().Step), Command.Entering);
            }
            catch (Exception ex)
            {
                return await OnExceptionAsync(ex);
            }
        }

        /// <summary>
        /// Keeps the user on an editable form after a rejected review submission. The business
        /// error messages are mapped to page messages and copied into the same view model. That
        /// view model then opens an OCR edit step with Command.Entering.
        /// </summary>
        private StepInfo ReviewSubmitDetailsErrorCallback(PassportDocumentReviewViewModel stepViewModel, Business.Contract.BusinessResult<Business.Contract.Model.PassportDocumentBusinessResponseModel> model)
        {
            var messages = StateContext.Mapper.Map<IEnumerable<PageMessage>>(model.Error.Messages);

            stepViewModel.OnFailedSubmissionAttempt();
            // Clearing first means only the messages from this attempt are shown, not ones left
            // over from earlier failures.
            stepViewModel.Messages.Clear();

            foreach (var message in messages)
            {
                stepViewModel.Messages.Add(message);
            }
            
            return new StepInfo(new PassportDocumentOCREditActionableStep(this, stepViewModel), Command.Entering);
        }

        /// <summary>
        /// Review submissions pass ReviewSubmitDetailsErrorCallback, so business errors reopen an
        /// edit step instead of going to the generic error transition.
        /// </summary>
        public void ReviewSubmitPassportDetailsAsync(PassportDocumentReviewViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var nextStepInfo = await SubmitPassportDetailsBaseAsync(stepViewModel, ReviewSubmitDetailsErrorCallback);

                    // A null StepInfo, or one whose step is the current step (compared by
                    // reference), makes the lambda return null instead of a TransitionIntent, and
                    // ShowStep is not called.
                    if (nextStepInfo == null || nextStepInfo.Step == GetCurrentStep())
                    {
                        return null;
                    }

                    var previousStep = GetCurrentStep();
                    // Shows the step with the command chosen by the submit logic, for example
                    // Command.Entering for the success step.
                    var stepInfo = ShowStep(nextStepInfo.Step, nextStepInfo.Command);
                    return new TransitionIntent(previousStep, stepInfo);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }

        /// <summary>
        /// Same flow as the review submission but with no error callback, so business errors are
        /// handled by TransitionOnBusinessErrorAsync.
        /// </summary>
        public void SubmitPassportDetailsAsync(PassportDocumentViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var nextStepInfo = await SubmitPassportDetailsBaseAsync(stepViewModel);

                    if (nextStepInfo == null || nextStepInfo.Step == GetCurrentStep())
                    {
                        return null;
                    }

                    var previousStep = GetCurrentStep();
                    var stepInfo = ShowStep(nextStepInfo.Step, nextStepInfo.Command);
                    return new TransitionIntent(previousStep, stepInfo);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }

        /// <summary>
        /// Captures the current step info before GoBack so that the intent can describe both ends
        /// of the move.
        /// </summary>
        public override void NavigateBack()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var fromStepInfo = GetCurrentStepInfo();
                    var stepInfo = GoBack();
                    // Resets the view model of the step being returned to, so it does not keep
                    // values from its last visit.
                    stepInfo.Step.ViewModel.Reset();                    
                    // Leaving a step that was entered with Command.Entering produces
                    // Command.Editing; any other command is passed through unchanged.
                    return new TransitionIntent(fromStepInfo.Step, stepInfo.Step, fromStepInfo.Command == Command.Entering ? Command.Editing : fromStepInfo.Command);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }

        /// <summary>
        /// Like NavigateBack, but it steps past a review step. If the first GoBack lands on
        /// PassportDocumentReviewActionableStep, GoBack is called a second time, so the user
        /// arrives at the step before the review.
        /// </summary>
        public void NavigateBackFromOCR()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                { 
                    var fromStepInfo = GetCurrentStepInfo();
                    var stepInfo = GoBack();
                    
                    if (stepInfo.Step is PassportDocumentReviewActionableStep)
                    {
                        stepInfo = GoBack();
                    }
                    
                    stepInfo.Step.ViewModel.Reset();                    
                    return new TransitionIntent(fromStepInfo.Step, stepInfo.Step, fromStepInfo.Command == Command.Entering ? Command.Editing : fromStepInfo.Command);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }
        
        /// <summary>
        /// Opens the manual entry step whether or not the OCR capability is present, giving a way
        /// out of the OCR path.
        /// </summary>
        public void EnterManually()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = ShowStep(new PassportDocumentManualEditActionableStep(this, StateContext.NavigationMediator));
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }
        
        /// <summary>
        /// Turns the scan outcome into a step through ProcessOCRResult and then shows that step.
        /// </summary>
        public void OnOCRCaptured(PassportOCRIntroViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = ShowStep(ProcessOCRResult(viewModel));
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var nextStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, nextStepInfo);
                }
            });
        }

        /// <summary>
        /// Picks the next step from the scan outcome without showing it. The checks run in order: a
        /// result first, then a result code, then an exception, and finally a plain result step.
        /// For example, a view model with both a result and a result code takes the result branch.
        /// </summary>
        private IStep ProcessOCRResult(PassportOCRIntroViewModel viewModel)
        {
            if (viewModel.HasResult)
            {
                var viewModelResult = new PassportDocumentOCRResultModel(StateContext.NavigationMediator);
                
                // If any FromString call throws, the parse exception is shown on an OCRResultStep
                // instead of propagating to the caller.
                try
                {
                    viewModelResult.PassportNumber.FromString(viewModel.DocumentNumber);
                    viewModelResult.GivenName.FromString(viewModel.GivenName);
                    // Only an exact "M" or "F" is mapped. Any other value, including lowercase "m"
                    // or null, becomes "Unspecified".
                    viewModelResult.Gender.FromString(viewModel.Gender == "M" ? "Male" : viewModel.Gender == "F" ? "Female" : "Unspecified");
                    viewModelResult.FamilyName.FromString(viewModel.LastName);
                    viewModelResult.DateOfBirth.FromString(viewModel.DateOfBirth);
                }
                catch (Exception ex)
                {
                    return new OCRResultStep(this, StateContext.NavigationMediator, ex);
                }

                // Valid scanned data goes to the review step. Anything else opens the edit step
                // with the fields that were parsed already filled in.
                if (viewModelResult.IsReviewValid())
                {
                    return new PassportDocumentReviewActionableStep(this, viewModelResult);
                }
                
                return new PassportDocumentOCREditActionableStep(this, viewModelResult);
            }

            if (viewModel.HasResultCode)
            {
                // A wrong or unsupported document type is passed as the code's name together with
                // "passport"; every other code is passed as the enum value.
                if (viewModel.ResultCode.Value == Contract.Steps.OCR.OCRErrorCode.DocumentIsWrongTypeOrNotSupported)
                {
                    return new OCRResultStep(this, StateContext.NavigationMediator, viewModel.ResultCode.Value.ToString(), "passport");
                }
                
                return new OCRResultStep(this, StateContext.NavigationMediator, viewModel.ResultCode.Value);
            }
            
            if (viewModel.HasException)
            {
                return new OCRResultStep(this, StateContext.NavigationMediator, viewModel.Error);
            }
            
            // Reached when the scan has no result, no result code and no exception.
            return new OCRResultStep(this, StateContext.NavigationMediator);
        }

        /// <summary>
        /// Leaves this state by calling FinaliseStateAsync with a null argument and
        /// Command.Entering; the returned step info becomes the intent's destination.
        /// </summary>
        public void GoToDashboard()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var previousStep = GetCurrentStep();
                    var result = await FinaliseStateAsync(null, Command.Entering);
                    return new TransitionIntent(previousStep, result);
                }
                catch (Exception ex)
                {
                    var previousStep = GetCurrentStep();
                    var result = await OnExceptionAsync(ex);
                    return new TransitionIntent(previousStep, result);
                }
            });
        }
        #endregion
    }
}
