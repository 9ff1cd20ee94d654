/*
 * Handles citizenship certificate submission, starting from a manual-edit step.
 * SubmitCitizenshipCertificateAsync maps the step's view model to a CitizenshipCertificateModel
 * through StateContext.Mapper and sends it to the document component. The reply decides the
 * transition: a business error either leaves the user where they are or moves them to an error
 * step. A success shows a DocumentIdentitySuccessStep built from the top of TransitionHistory.
 * Exceptions anywhere in the callback go through OnExceptionAsync.
 */
using System;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.CitizenshipCertificate;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.States
{
    public class CitizenshipCertificateState : BaseState
    {
        /// <summary>
        /// Creates the certificate; this component is kept here, while the other injected
        /// components are passed on to BaseState.
        /// </summary>
        private readonly IDocumentComponent _documentComponent;

        public CitizenshipCertificateState(
            IStateContext stateContext,
            IDocumentComponent documentComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILocalCredentialComponent localCredentialComponent,
            ILogShipperComponent logShipperComponent) : base(
            stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _documentComponent = documentComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new Steps.CitizenshipCertificate
                .CitizenshipCertificateDocumentManualEditActionableStep(this, StateContext.NavigationMediator);
        }

        public void SubmitCitizenshipCertificateAsync(CitizenshipCertificateDocumentViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;
                try
                {
                    var businessModel =
                        StateContext.Mapper.Map<Business.Contract.Model.CitizenshipCertificateModel>(stepViewModel);

                    var response = await _documentComponent.CreateCitizenshipCertificateAsync(businessModel);

                    // Read after the awaited call, so it is the step current when the reply
                    // arrives.
                    currentStep = GetCurrentStep();

                    // The cast to FormViewModel throws if the view model is not one, and that
                    // exception falls to the catch block below; otherwise the form is told the
                    // attempt failed before the error is routed.
                    if (response.HasError)
                    {
                        ((FormViewModel) stepViewModel).OnFailedSubmissionAttempt();

                        var errorResponse = await TransitionOnBusinessErrorAsync(response.Error);

                        // A null result from TransitionOnBusinessErrorAsync, or a target equal to
                        // the step already shown, returns null so no transition is made; for
                        // example, an error that maps back to this form keeps the user on it.
                        if (errorResponse == null || currentStep == errorResponse.Step)
                        {
                            return null;
                        }

                        return new TransitionIntent(currentStep, ShowStep(errorResponse.Step, errorResponse.Command));
                    }

                    // Unlike the change-password flow, nothing is popped here, so the success step
                    // receives whatever step is on top of TransitionHistory.
                    var nextStep = ShowStep(new Steps.DocumentIdentitySuccess.DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, TransitionHistory.Peek().Step));

                    return new TransitionIntent(currentStep, nextStep);
                }
                catch (Exception ex)
                {
                    currentStep = GetCurrentStep();

                    var stepInfo = await OnExceptionAsync(ex);

                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }
    }
}
