/*
 * Runs the driver licence part of an identity process. On entry it shows an OCR capture intro when
 * the process has the Australian photo ID capture capability, and a manual entry form otherwise.
 * Captured OCR fields are copied into a result model and routed to a review, edit or OCR result
 * step. Manual or reviewed details are submitted through the document component, which leads to a
 * success step or an error transition. Each public action runs inside the navigation mediator's
 * TryNavigationAction and returns a TransitionIntent from the current step to the new one, with
 * exceptions turned into a step by OnExceptionAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Steps.DriverLicence;

namespace pribeRel.Presentation.States
{
    /// <summary>
    /// Steps are built with this state as their owner, and their user actions call back into the
    /// public methods below to move between steps.
    /// </summary>
    public class DriverLicenceState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;
        private readonly IProcessInformation _processInformation;
        private readonly IDevice _device;

        public DriverLicenceState(IStateContext stateContext, IDocumentComponent documentComponent, IProcessInformation processInformation, IDevice device, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _device = device;
            _documentComponent = documentComponent;
            _processInformation = processInformation;
        }

        /// <summary>
        /// Evaluated on every access against the process capabilities, so each call to
        /// CreateInitialStep sees the current capability list.
        /// </summary>
        private bool IsOCREnabled => _processInformation.Capabilities.Contains(Capability.CaptureDeviceAustralianPhotoID);

        /// <summary>
        /// Chooses the first step on entry. The view model argument is not used; the choice depends
        /// only on the OCR capability.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            //only display OCR steps on first entry if there is OCR capability
            if (IsOCREnabled)
            {
                return new DriverLicenceOCRIntroStep(this, this.StateContext.NavigationMediator);
            }
            //else proceed to manual edits
            return new DriverLicenceDocumentManualEditActionableStep(this, this.StateContext.NavigationMediator);
        }

        /// <summary>
        /// Shows the OCR edit step over the same review view model instance, so the values on the
        /// review page are carried into the editable form rather than starting from blank fields.
        /// </summary>
        public void EditDriverLicenceDetailsAsync(DriverLicenceDocumentReviewViewModel viewModel)
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo newStepInfo = this.ShowStep(new DriverLicenceDocumentOCREditActionableStep(this, viewModel));
                    return new TransitionIntent(currentStep, newStepInfo);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    var stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Shared submission path for the manual and review flows. It only builds the next
        /// StepInfo; it does not show it, so callers must pass the result to ShowStep. Exceptions
        /// raised here are caught and converted by OnExceptionAsync, so the callers' own catch
        /// blocks only see failures outside this method.
        /// </summary>
        private async Task<StepInfo> SubmitDriverLicenceDetailsBaseAsync<T>(T stepViewModel, Func<T, BusinessResult<DriverLicenceDocumentBusinessResponseModel>, StepInfo> errorCallback = null)
            where T : DriverLicenceDocumentViewModel
        {
            try
            {
                // DateOfBirth goes through GetDateTime, while the other fields are taken as their
                // raw Value.
                var model = new DriverLicenceModel(stepViewModel.DriverLicenceDocumentNumber.Value,
                    stepViewModel.GivenName.Value,
                    stepViewModel.MiddleName.Value,
                    stepViewModel.FamilyName.Value,
                    stepViewModel.DateOfBirth.GetDateTime(),
                    stepViewModel.State.Value,
                    stepViewModel.ConsentProvided.Value);

                BusinessResult<DriverLicenceDocumentBusinessResponseModel> result = await _documentComponent.CreateDriverLicenceDetailsAsync(model);

                // Errors are reported through HasError on the business result rather than by an
                // exception.
                if (result.HasError)
                {
                    // Use the supplied error callback if provided
                    if (errorCallback != null)
                        return errorCallback(stepViewModel, result);

                    // Otherwise default to a basic error callback
                    stepViewModel.OnFailedSubmissionAttempt();
                    // Default error handling: the view model is told of the failed attempt, and
                    // the business error decides the next step.
                    return await this.TransitionOnBusinessErrorAsync(result.Error);
                }

                // The success step receives the step at the top of TransitionHistory at this
                // moment, before any new step has been shown for this submission.
                return new StepInfo(new DocumentIdentitySuccessStep(this, this.StateContext.NavigationMediator, this.TransitionHistory.Peek().Step), Command.Forward);
            }
            catch (Exception e)
            {
                return await this.OnExceptionAsync(e);
            }
        }

        /// <summary>
        /// Error handling for the review path. It maps the business error messages to PageMessage,
        /// marks the failed attempt, puts the messages on the view model, and sends the user
        /// forward to the OCR edit step built on that same view model, so they can correct the
        /// fields and resubmit.
        /// </summary>
        private StepInfo ReviewSubmitDriverLicenceDetailsErrorCallback(DriverLicenceDocumentReviewViewModel stepViewModel, BusinessResult<DriverLicenceDocumentBusinessResponseModel> model)
        {
            var responseMessages = this.StateContext.Mapper.Map<IEnumerable<PageMessage>>(model.Error.Messages);
            stepViewModel.OnFailedSubmissionAttempt();
            // Cleared before adding, so messages from an earlier failed attempt are replaced
            // rather than appended.
            stepViewModel.Messages.Clear();
            foreach (var message in responseMessages)
                stepViewModel.Messages.Add(message);

            return new StepInfo(new DriverLicenceDocumentOCREditActionableStep(this, stepViewModel), Command.Forward);
        }

        /// <summary>
        /// Submits from the review step. It passes the review error callback so that business
        /// errors land on the edit step with the error messages shown, instead of going through the
        /// generic error transition.
        /// </summary>
        public void ReviewSubmitDriverLicenceDetailsAsync(DriverLicenceDocumentReviewViewModel stepViewModel)
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep = null;
                try
                {
                    currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.SubmitDriverLicenceDetailsBaseAsync(stepViewModel, ReviewSubmitDriverLicenceDetailsErrorCallback);

                    // No step, or a result that points at the step already showing, means there is
                    // nothing to change, so the default TransitionIntent is returned instead of
                    // calling ShowStep.
                    if (stepInfo == null || stepInfo.Step == currentStep)
                        return default(TransitionIntent);

                    StepInfo newStepInfo = this.ShowStep(stepInfo.Step, stepInfo.Command);
                    return new TransitionIntent(currentStep, newStepInfo);
                }
                catch (Exception e)
                {
                    currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Submits from the manual entry step. No callback is given, so business errors take the
        /// default path of OnFailedSubmissionAttempt followed by TransitionOnBusinessErrorAsync.
        /// </summary>
        public void SubmitDriverLicenceDetailsAsync(DriverLicenceDocumentViewModel stepViewModel)
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep = null;
                try
                {
                    currentStep = this.GetCurrentStep();
                    // The explicit type argument fixes T to the base view model type, and
                    // errorCallback keeps its null default.
                    var stepInfo = await this.SubmitDriverLicenceDetailsBaseAsync<DriverLicenceDocumentViewModel>(stepViewModel);

                    if (stepInfo == null || stepInfo.Step == currentStep)
                        return default(TransitionIntent);

                    StepInfo newStepInfo = this.ShowStep(stepInfo.Step, stepInfo.Command);
                    return new TransitionIntent(currentStep, newStepInfo);
                }
                catch (Exception e)
                {
                    currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Returns to the previous step and resets that step's view model, so the step shows fresh
        /// state rather than what was entered before.
        /// </summary>
        public override void NavigateBack()
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    StepInfo currentStepInfo = this.GetCurrentStepInfo();
                    StepInfo newStepInfo = this.GoBack();
                    newStepInfo.Step.ViewModel.Reset();
                    // The step being left sets the direction. A step that was reached with
                    // Command.Forward is left with Command.Backward; any other command is reused
                    // as it is.
                    return new TransitionIntent(currentStepInfo.Step, newStepInfo.Step, currentStepInfo.Command == Command.Forward ? Command.Backward : currentStepInfo.Command);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Back navigation used from OCR steps. It behaves like NavigateBack, except that a review
        /// step is not allowed to be the step the user lands on.
        /// </summary>
        public void NavigateBackFromOCR()
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    StepInfo currentStepInfo = this.GetCurrentStepInfo();
                    StepInfo newStepInfo = this.GoBack();
                    //if coming back from OCR, we need to get rid of the OCReditstep and review step
                    if (newStepInfo.Step is DriverLicenceDocumentReviewActionableStep)
                    {
                        // If the first GoBack lands on the review step, a second GoBack moves past
                        // it. From an edit step opened via review, the user therefore returns to
                        // whatever step came before the review.
                        newStepInfo = this.GoBack();
                    }
                    newStepInfo.Step.ViewModel.Reset();
                    return new TransitionIntent(currentStepInfo.Step, newStepInfo.Step, currentStepInfo.Command == Command.Forward ? Command.Backward : currentStepInfo.Command);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Switches from the OCR path to the manual entry form, which is the same step used on
        /// entry when OCR is not available.
        /// </summary>
        public void EnterManually()
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo newStepInfo = this.ShowStep(new DriverLicenceDocumentManualEditActionableStep(this, this.StateContext.NavigationMediator));
                    return new TransitionIntent(currentStep, newStepInfo);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Called with the capture result. ProcessOCRResult picks the step to show, and any
        /// exception from building it is handled by the catch below.
        /// </summary>
        public void OnOCRCaptured(DriverLicenceOCRIntroViewModel viewModel)
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = this.ShowStep(this.ProcessOCRResult(viewModel));
                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Checks the outcomes in order: parsed result, result code, capture exception, and then a
        /// plain OCRResultStep with no details. A view model with several flags set is handled by
        /// the first match.
        /// </summary>
        private IStep ProcessOCRResult(DriverLicenceOCRIntroViewModel viewModel)
        {
            if (viewModel.HasResult)
            {
                DriverLicenceDocumentOCRResultModel ocrResultModel = new DriverLicenceDocumentOCRResultModel(this.StateContext.NavigationMediator);
                try
                {
                    // Any FromString that throws stops the mapping for the remaining fields, and
                    // the catch below turns it into an OCRResultStep that carries the exception.
                    ocrResultModel.DriverLicenceDocumentNumber.FromString(viewModel.LicenceNumber);
                    ocrResultModel.GivenName.FromString(viewModel.FirstName);
                    ocrResultModel.MiddleName.FromString(viewModel.MiddleName);
                    ocrResultModel.FamilyName.FromString(viewModel.LastName);
                    // A DOB of "N/A" is replaced with an empty string before parsing, so the date
                    // field receives empty input instead of that literal.
                    ocrResultModel.DateOfBirth.FromString(viewModel.DOB == "N/A" ? String.Empty : viewModel.DOB);

                    // Converts the OCR card type to a state code; for example,
                    // "AUS_VIC_DRIVERLICENCE" sets State to "VIC". A card type not listed here
                    // makes no FromString call on State.
                    switch (viewModel.CardType)
                    {
                        case "AUS_NSW_DRIVERLICENCE":
                            ocrResultModel.State.FromString("NSW");
                            break;
                        case "AUS_VIC_DRIVERLICENCE":
                            ocrResultModel.State.FromString("VIC");
                            break;
                        case "AUS_TAS_DRIVERLICENCE":
                            ocrResultModel.State.FromString("TAS");
                            break;
                        case "AUS_QLD_DRIVERLICENCE":
                            ocrResultModel.State.FromString("QLD");
                            break;
                        case "AUS_ACT_DRIVERLICENCE":
                            ocrResultModel.State.FromString("ACT");
                            break;
                        case "AUS_WA_DRIVERLICENCE":
                            ocrResultModel.State.FromString("WA");
                            break;
                        case "AUS_SA_DRIVERLICENCE":
                            ocrResultModel.State.FromString("SA");
                            break;
                        case "AUS_NT_DRIVERLICENCE":
                            ocrResultModel.State.FromString("NT");
                            break;
                    }


                }
                catch (Exception e) //There is a known instance wher one of the driver licences of some States do not contain DOBs, if this is not captured here, the Step has an error, 
                                    //and we may end up with more greyed out input boxes than needed for the review page
                {
                    return new OCRResultStep(this, this.StateContext.NavigationMediator, e);
                }
                // A model that passes IsReviewValid goes to the read-only review step; otherwise
                // the user is sent to the OCR edit step with the parsed values filled in.
                if (ocrResultModel.IsReviewValid())
                {
                    return new DriverLicenceDocumentReviewActionableStep(this, ocrResultModel);
                }

                return new DriverLicenceDocumentOCREditActionableStep(this, ocrResultModel);
            }

            if (viewModel.HasResultCode)
            {
                // For a wrong or unsupported document, the result step receives the code's name
                // together with the document description "driver licence". Any other code is
                // passed to the result step as the enum value.
                if (viewModel.ResultCode.Value == OCRErrorCode.DocumentIsWrongTypeOrNotSupported)
                {
                    return new OCRResultStep(this, this.StateContext.NavigationMediator, viewModel.ResultCode.Value.ToString(), "driver licence"); ;
                }
                else
                {
                    return new OCRResultStep(this, this.StateContext.NavigationMediator, viewModel.ResultCode.Value);
                }
            }

            // The capture itself reported an exception, and the result step receives that error.
            if (viewModel.HasException)
            {
                return new OCRResultStep(this, this.StateContext.NavigationMediator, viewModel.Error);
            }

            // Fallback when the view model has no result, no result code and no exception.
            return new OCRResultStep(this, this.StateContext.NavigationMediator);
        }

        /// <summary>
        /// Leaves the driver licence state by finalising it forward with no view model, and the
        /// next step comes from FinaliseStateAsync.
        /// </summary>
        public void GoToDashboard()
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep = null;
                try
                {
                    currentStep = this.GetCurrentStep();
                    var stepInfo = await this.FinaliseStateAsync(null, Command.Forward);
                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (Exception e)
                {
                    currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }
    }
}
