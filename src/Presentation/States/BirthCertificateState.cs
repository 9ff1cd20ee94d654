/*
 * Runs birth certificate entry: the flow starts at the details step, sends the entered details to
 * the document component, and then shows either a success step or the business error's messages.
 * Back navigation is overridden so that the step returned to has its view model reset, and the
 * command reverses how the step left was entered.
 */
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.BirthCertificate;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.BirthCertificate;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using System;
using pribeRel.Presentation.Contract.States;

namespace pribeRel.Presentation.States
{
    public class BirthCertificateState : BaseState
    {
        private readonly IDocumentComponent _documentComponent;

        public BirthCertificateState(IStateContext stateContext,
                                     IDocumentComponent documentComponent,
                                     IDeviceRegistrationComponent deviceRegistrationComponent,
                                     ILocalCredentialComponent localCredentialComponent,
                                     ILogShipperComponent logShipperComponent)
            : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _documentComponent = documentComponent;
        }


        public override void NavigateBack()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var oldStepInfo = GetCurrentStepInfo();
                    var currentStepInfo = GoBack();
                    // GoBack has already refreshed the view model; Reset is applied after it, so
                    // the returned form does not keep the earlier data.
                    currentStepInfo.Step.ViewModel.Reset();

                    // Example: a step pushed with Continue is left with Back, while a step pushed
                    // with any other command reuses that command for the transition.
                    var command = oldStepInfo.Command == Command.Continue ? Command.Back : oldStepInfo.Command;
                    return new TransitionIntent(oldStepInfo.Step, currentStepInfo.Step, command);
                }
                catch (Exception ex)
                {
                    var currentStep = GetCurrentStep();
                    var errorStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(currentStep, errorStepInfo);
                }
            });
        }

        /// <summary>
        /// Builds the model from the view model's field values, where the date of birth is required
        /// and the registration date may be absent. On a business error, the view model records the
        /// failed attempt and TransitionOnBusinessErrorAsync picks where the messages go. When that
        /// gives null or the same step, no intent is returned because the messages are already on
        /// the current form. A different step is pushed with its own command.
        /// </summary>
        public void SubmitBirthCertificateDetailsAsync(BirthCertificateDocumentViewModel stepViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep currentStep;
                try
                {
                    var birthCertificateDetails = new BirthCertificateModel(
                                                     state: stepViewModel.State.Value,
                                                     givenName: stepViewModel.GivenName.Value,
                                                     familyName: stepViewModel.FamilyName.Value,
                                                     dateOfBirth: stepViewModel.DateOfBirth.GetDateTime(),
                                                     registrationNumber: stepViewModel.RegistrationNumber.Value,
                                                     registrationDate: stepViewModel.RegistrationDate.GetOptionalDateTime(),
                                                     consentProvided: stepViewModel.ConsentProvided.Value
                                             );

                    var result = await _documentComponent.CreateBirthCertificateDetailsAsync(birthCertificateDetails);
                    currentStep = GetCurrentStep();

                    if (result.HasError)
                    {
                        stepViewModel.OnFailedSubmissionAttempt();
                        var error = await TransitionOnBusinessErrorAsync(result.Error);

                        if (error == null || currentStep == error.Step)
                        {
                            return null;
                        }

                        return new TransitionIntent(currentStep, ShowStep(error.Step, error.Command));
                    }

                    // Peek runs as an argument before ShowStep pushes, so the parent is the
                    // details step and not the success step.
                    var successStepInfo = ShowStep(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, parentStep: TransitionHistory.Peek().Step));
                    return new TransitionIntent(currentStep, successStepInfo);
                }
                catch (Exception ex)
                {
                    currentStep = GetCurrentStep();
                    var errorStepInfo = await OnExceptionAsync(ex);
                    return new TransitionIntent(currentStep, errorStepInfo);
                }
            });
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // A new details step each time the state begins, with no view model carried over from
            // the caller.
            return new BirthCertificateDetailsStep(this, StateContext.NavigationMediator);
        }
    }
}
