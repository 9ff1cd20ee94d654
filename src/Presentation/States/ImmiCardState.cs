/*
 * Handles manual entry of ImmiCard details. The state opens on a details step. A submission maps
 * the view model to an ImmiCardModel and sends it to the document component. It then shows a
 * DocumentIdentitySuccessStep or routes the business error through the base transition logic. The
 * work runs as a lambda in the navigation mediator's TryNavigationAction, and exceptions go to
 * OnExceptionAsync.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.ImmiCard;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Steps.ImmiCard;

namespace pribeRel.Presentation.States
{
    public class ImmiCardState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;

        public ImmiCardState(IStateContext stateContext, IDocumentComponent documentComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _documentComponent = documentComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new ImmiCardDetailsStep(this, StateContext.NavigationMediator);
        }

        public void SubmitImmiCardDetailsAsync(ImmiCardManualViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;

                try
                {
                    ImmiCardModel immiCardModel = StateContext.Mapper.Map<ImmiCardModel>(stepViewModel);
                    BusinessResult<ImmiCardBusinessResponseModel> response = await _documentComponent.CreateImmiCardDetailsAsync(immiCardModel);

                    currentStep = GetCurrentStep();

                    // The view model is told of the failed attempt before a destination is
                    // computed. A null or same-step destination yields no intent.
                    if (response.HasError)
                    {
                        stepViewModel.OnFailedSubmissionAttempt();
                        StepInfo stepInfo = await TransitionOnBusinessErrorAsync(response.Error);
                        if (stepInfo == null || currentStep == stepInfo.Step)
                        {
                            return null;
                        }
                        // Only show StepInfo from the transition, but still keep the TransitionIntent so that the Command associated with it gets raised in the UI with also the corresponding error
                        return new TransitionIntent(currentStep, ShowStep(stepInfo.Step, stepInfo.Command));
                    }

                    // The history top is read while the arguments are evaluated, before ShowStep
                    // runs. The success step therefore receives the step that was current before
                    // it appeared.
                    StepInfo next = ShowStep(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, TransitionHistory.Peek().Step));
                    return new TransitionIntent(currentStep, next);
                }
                catch (System.Exception e)
                {
                    // Read again here because the try-block assignment is skipped when the mapping
                    // or the awaited call throws.
                    currentStep = GetCurrentStep();
                    StepInfo errorStep = await OnExceptionAsync(e);

                    return new TransitionIntent(currentStep, errorStep);
                }
            });
        }
    }
}
