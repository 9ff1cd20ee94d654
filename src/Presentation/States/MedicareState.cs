/*
 * Runs the Medicare card flow. It starts at OCR capture when the MedicareOCR capability is present
 * and at manual entry otherwise. From there it moves through review or edit steps, then submits
 * the details to the document component and ends on a success step. Each public action runs inside
 * NavigationMediator.TryNavigationAction as a lambda that returns a TransitionIntent from the
 * current step to the next one. Any exception in the lambda becomes the step returned by
 * OnExceptionAsync. Both submit actions share SubmitMedicareDetailsBaseAsync. That method returns
 * a StepInfo without showing it, and the caller either shows it or returns null for no transition.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.States
{
    using System.Linq;
    using System.Threading.Tasks;

    using Business.Contract;
    using Business.Contract.Common.Application;
    using Business.Contract.Component;
    using Business.Contract.Model;

    using Contract;
    using Contract.Inputs;
    using Contract.Steps.Medicare;
    using Contract.Steps.MedicareCard;
    using Contract.Steps.OCR;
    using Contract.Transition;

    using Steps;
    using Steps.Medicare;
    using Steps.DocumentIdentitySuccess;

    public class MedicareState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;

        public MedicareState(IStateContext stateContext, IDocumentComponent documentComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent) : base(
            stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _documentComponent = documentComponent;
        }

        /// <summary>
        /// Read on each call, so a change in the capabilities takes effect the next time
        /// CreateInitialStep runs.
        /// </summary>
        private bool IsOCREnabled => StateContext.Application.Capabilities.Contains(Capability.MedicareOCR);

        public override void NavigateBack() =>
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var current = GetCurrentStepInfo();
                    // GoBack removes the current entry and returns the one below it. Resetting
                    // that step's view model makes the revisited step start clean.
                    var previous = GoBack();
                    
                    previous.Step.ViewModel.Reset();

                    // A step that was entered with Replace is left with Pop; any other command is
                    // reused unchanged.
                    return new TransitionIntent(current.Step, previous.Step, 
                        current.Command == Command.Replace ? Command.Pop : current.Command);
                }
                catch (System.Exception e)
                {
                    // The fallback intent runs from whatever step is current to the step chosen by
                    // the exception handler.
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
            

        protected override Contract.IStep CreateInitialStep(Contract.IViewModel viewModel)
        {
            if (IsOCREnabled)
                return new MedicareOcrIntroStep(this, StateContext.NavigationMediator);

            return new MedicareDocumentManualEditActionableStep(this, StateContext.NavigationMediator);
        }

        public void EditMedicareDetailsAsync(MedicareDocumentReviewViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    // The review view model is handed over, so the OCR edit step opens with the
                    // values already captured.
                    var stepInfo = ShowStep(new MedicareDocumentOCREditActionableStep(this, viewModel));

                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        /// <summary>
        /// Maps the view model to a MedicareDetailsModel and sends it through
        /// CreateMedicareDetailsAsync. On an error it calls errorCallback when one is given.
        /// Without a callback, it marks the failed attempt on the view model and returns the
        /// business-error transition. On success it returns a Replace StepInfo for the success
        /// step, which the caller must still show.
        /// </summary>
        private async Task<Contract.States.StepInfo> SubmitMedicareDetailsBaseAsync<T>(T stepViewModel, System.Func<T, BusinessResult<MedicareDetailsBusinessResponseModel>, Contract.States.StepInfo> errorCallback = null) where T : MedicareDocumentViewModel
        {
            try
            {
                var model = StateContext.Mapper.Map<MedicareDetailsModel>(stepViewModel);
            
                // send Medicare Details business next
                var medicareResultBusiness = await _documentComponent.CreateMedicareDetailsAsync(model);

                if (medicareResultBusiness.HasError)
                {
                    if (errorCallback != null)
                    {
                        return errorCallback(stepViewModel, medicareResultBusiness);
                    }

                    stepViewModel.OnFailedSubmissionAttempt();

                    return await TransitionOnBusinessErrorAsync(medicareResultBusiness.Error);
                }
                else
                {
                    // Peek reads the top history entry without removing it, and the success step
                    // is given that step.
                    return new Contract.States.StepInfo(new DocumentIdentitySuccessStep(this,
                        StateContext.NavigationMediator,
                        TransitionHistory.Peek().Step), Command.Replace);
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are caught here too, so a mapping failure also ends in the
                // OnExceptionAsync step.
                return await OnExceptionAsync(e);
            }
        }

        /// <summary>
        /// Used only by the review submit path. The mapped error messages are appended to the
        /// existing Messages, which are not cleared first. The same view model then reopens in the
        /// OCR edit step with Replace.
        /// </summary>
        private Contract.States.StepInfo ReviewSubmitMedicareDetailsErrorCallback(MedicareDocumentReviewViewModel stepViewModel, BusinessResult<MedicareDetailsBusinessResponseModel> model)
        {
            var resultPageMessages = StateContext.Mapper.Map<IEnumerable<Contract.PageMessage>>(model.Error.Messages);

            stepViewModel.OnFailedSubmissionAttempt();

            foreach (var message in resultPageMessages)
            {
                stepViewModel.Messages.Add(message);
            }
            
            return new Contract.States.StepInfo(new MedicareDocumentOCREditActionableStep(this, stepViewModel), Command.Replace);
        }

        public void ReviewSubmitMedicareDetailsAsync(MedicareDocumentReviewViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();

                    var result =
                        await SubmitMedicareDetailsBaseAsync(stepViewModel, ReviewSubmitMedicareDetailsErrorCallback);
                    
                    // Compares references, so only the very same step instance counts as no
                    // change. A null result makes the lambda return no intent.
                    if (result == null || result.Step == currentStep)
                    {
                        // All transitions were made in above callback
                        return null;
                    }

                    // The result from the base method has not been shown yet, so it is shown here
                    // with its own command.
                    var stepInfo = ShowStep(result.Step, result.Command);

                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void SubmitMedicareDetailsAsync(MedicareDocumentViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();

                    // With no callback, submission errors go through OnFailedSubmissionAttempt and
                    // the business-error transition.
                    var result = await SubmitMedicareDetailsBaseAsync(viewModel);
                    
                    if (result == null || result.Step == currentStep)
                    {
                        // All transitions were made in above callback
                        return null;
                    }

                    var stepInfo = ShowStep(result.Step, result.Command);

                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void NavigateBackFromOCR()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var current = GetCurrentStepInfo();
                    var previous = GoBack();

                    // we have to pop twice, because of a weird push/pop situation in the step
                    if (previous.Step is MedicareDocumentReviewActionableStep)
                    {
                        // Only one extra entry is removed, and only when the first popped step is
                        // the review step.
                        previous = GoBack();
                    }

                    // The reset applies to the step that back navigation finally lands on.
                    previous.Step.ViewModel.Reset();

                    return new TransitionIntent(current.Step, previous.Step,
                        current.Command == Command.Replace ? Command.Pop : current.Command);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void EnterManually()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    // A fresh manual edit step starts with no values carried over from OCR.
                    var stepInfo = ShowStep(new MedicareDocumentManualEditActionableStep(this, StateContext.NavigationMediator));

                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void OnOCRCaptured(MedicareOcrIntroViewModel viewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    // ProcessOCRResult chooses the next step from the capture outcome.
                    var stepInfo = ShowStep(ProcessOCRResult(viewModel));

                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });

        }

        /// <summary>
        /// Checks the outcomes in a fixed order: a result first, then a result code, then an
        /// exception, and otherwise a plain OCRResultStep. Spaces are removed from the card number
        /// before parsing, so "1234 56789 0" is parsed as "1234567890". If any field fails to
        /// parse, the exception goes to OCRResultStep.
        /// </summary>
        private Contract.IStep ProcessOCRResult(MedicareOcrIntroViewModel viewModel)
        {
            if (viewModel.HasResult)
            {
                var model = new Contract.Steps.Medicare.MedicareDocumentOCRResultModel(StateContext.NavigationMediator);

                try
                {
                    model.CardNumber.FromString(viewModel.MedicareId.Replace(" ", ""));
                    model.NameLine1.NameInput.FromString(viewModel.User1);
                    model.Expiry.FromString(viewModel.ValidTo);
                    model.CardType.FromString(viewModel.CardColour);
                    model.Irn.FromString(viewModel.IRN);
                }
                catch (System.Exception e)
                {
                    // cant post to endpoint until name,type and card number is validated, goto result page
                    return new OCRResultStep(this, StateContext.NavigationMediator, e);
                }

                // Fields that pass review validation go to the review step; anything else opens
                // the edit step for correction.
                if (model.IsReviewValid())
                {
                    return new MedicareDocumentReviewActionableStep(this, model);
                }
                else
                {
                    return new MedicareDocumentOCREditActionableStep(this, model);
                }
            }
            else if (viewModel.HasResultCode)
            {
                // Only the wrong-type code passes its name as text along with the document kind;
                // every other code passes the enum value.
                if (viewModel.ResultCode.Value == OCRErrorCode.DocumentIsWrongTypeOrNotSupported)
                {
                    return new OCRResultStep(this, StateContext.NavigationMediator,
                        viewModel.ResultCode.Value.ToString(), "medicare");
                }
                else
                {
                    return new OCRResultStep(this, StateContext.NavigationMediator, viewModel.ResultCode.Value);
                }
            }
            else if (viewModel.HasException)
            {
                return new OCRResultStep(this, StateContext.NavigationMediator, viewModel.Error);
            }

            return new OCRResultStep(this, StateContext.NavigationMediator);
        }

        public void GoToDashboard()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentStep = GetCurrentStep();
                    // FinaliseStateAsync returns the step that ends this state, shown with
                    // Replace.
                    var stepInfo = await FinaliseStateAsync(null, Command.Replace);

                    // this will navigate away from current medicare context to start afresh.
                    return new TransitionIntent(currentStep, stepInfo);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }

        public void LaunchHelp()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var helpStep = new BrowseStep(this, new Contract.Steps.Browse.BrowseViewModel("https://www.identity-help.example/verifyhelp"));
                    // The browse step goes straight into the intent with Replace and is not passed
                    // through ShowStep, unlike the other actions.
                    return new TransitionIntent(GetCurrentStep(), helpStep, Command.Replace);
                }
                catch (System.Exception e)
                {
                    var currentStep = GetCurrentStep();
                    var stepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }
    }
}
