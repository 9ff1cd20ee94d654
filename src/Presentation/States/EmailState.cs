/*
 * Collects an email address as one step of a larger process. The initial step is CaptureEmailStep.
 * SetEmailAddressAsync maps that step's view model to a CaptureEmailModel and submits it through
 * the email component. A failed submission moves to the step chosen by
 * TransitionOnBusinessErrorAsync, and a successful one finalises the state forward. The work runs
 * inside TryNavigationAction, and any exception becomes a step via OnExceptionAsync.
 */
#region using

using System;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

#endregion

namespace pribeRel.Presentation.States
{
    public class EmailState : BaseState
    {
        private readonly IEmailComponent _emailComponent;

        public EmailState(IStateContext stateContext, IEmailComponent emailComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _emailComponent = emailComponent;
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new CaptureEmailStep(this, this.StateContext.NavigationMediator);
        }

        /// <summary>
        /// The mapping, the submission and the state finalisation all happen inside the navigation
        /// action, so an exception from any of them reaches the catch below.
        /// </summary>
        public void SetEmailAddressAsync(CaptureEmailViewModel viewModel)
        {
            this.StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var model = this.StateContext.Mapper.Map<CaptureEmailModel>(viewModel);

                    BusinessResult<BusinessTaskResponseModel> result = await _emailComponent.SubmitEmailAsync(model);

                    // Failure is detected through Successful on the business result rather than
                    // through an exception.
                    if (!result.Successful)
                    {
                        StepInfo errorStepInfo = await this.TransitionOnBusinessErrorAsync(result.Error);
                        // The step and command from the error transition are copied into a new
                        // StepInfo that becomes the target of the intent.
                        return new TransitionIntent(this.GetCurrentStep(), new StepInfo(errorStepInfo.Step, errorStepInfo.Command));
                    }

                    // Unlike the error path, the view model is passed on when the state is
                    // finalised.
                    StepInfo stepInfo = await this.FinaliseStateAsync(viewModel, Command.Forward);
                    return new TransitionIntent(this.GetCurrentStep(), stepInfo);
                }
                catch (Exception e)
                {
                    IStep currentStep = this.GetCurrentStep();
                    StepInfo stepInfo = await this.OnExceptionAsync(e);
                    return new TransitionIntent(currentStep, stepInfo);
                }
            });
        }
    }
}
