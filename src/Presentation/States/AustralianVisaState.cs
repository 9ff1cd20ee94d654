/*
 * Collects Australian visa details in one step and submits them through the document component.
 * Submission maps the step's view model to an AustralianVisaModel, and the result decides between
 * a success step, a mapped error step or no transition at all; exceptions become a step through
 * OnExceptionAsync.
 */
using System;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.AustralianVisa;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;

namespace pribeRel.Presentation.States
{
    public class AustralianVisaState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;

        public AustralianVisaState(
            IStateContext stateContext,
            IDocumentComponent documentComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILocalCredentialComponent localCredentialComponent,
            ILogShipperComponent logShipperComponent
        ) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent
        )
        {
            _documentComponent = documentComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new AustralianVisaDetailStep(this, StateContext.NavigationMediator);
        }

        public void SubmitAustralianVisaDetailsAsync(AustralianVisaViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        AustralianVisaModel documentModel = StateContext.Mapper.Map<AustralianVisaModel>(stepViewModel);

                        BusinessResult<AustralianVisaBusinessResponseModel> documentIdentityResult =
                            await _documentComponent.CreateAustralianVisaDetailsAsync(documentModel);

                        var currentStep = GetCurrentStep();

                        // On error the view model is told of the failed attempt before the error
                        // is mapped to a step.
                        if (documentIdentityResult.HasError)
                        {
                            stepViewModel.OnFailedSubmissionAttempt();

                            StepInfo errorStepInfo =
                                await TransitionOnBusinessErrorAsync(documentIdentityResult.Error);

                            // No intent is returned when the error maps to nothing or to the step
                            // already shown, so the user stays on the current step.
                            if (errorStepInfo == null || currentStep == errorStepInfo.Step)
                            {
                                return null;
                            }
                            
                            return new TransitionIntent(currentStep, ShowStep(errorStepInfo.Step, errorStepInfo.Command));
                        }

                        // The success step receives the step on top of TransitionHistory at this
                        // point, read after the submission completed.
                        var nextStepInfo = ShowStep(new DocumentIdentitySuccessStep(this,
                            StateContext.NavigationMediator, TransitionHistory.Peek().Step));

                        return new TransitionIntent(currentStep, nextStepInfo);
                    }
                    catch (Exception exception)
                    {
                        // The current step is read again because the variable from the try block
                        // is out of scope here, and it would not have been set if Map or the
                        // submission threw first.
                        var currentStep = GetCurrentStep();
                        return new TransitionIntent(currentStep, await OnExceptionAsync(exception));
                    }
                }
            );
        }
    }
}
