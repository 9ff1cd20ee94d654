/*
 * Drives the password-change screen, whose initial step is a ChangePasswordStep.
 * ChangePasswordAsync runs the credential change inside the navigation mediator's
 * TryNavigationAction. The callback returns a TransitionIntent naming the step to leave and the
 * step to show, or null when the change is refused. It treats the top entry of TransitionHistory
 * as the change-password step.
 */
using System;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.ChangePassword;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

namespace pribeRel.Presentation.States
{
    public class ChangePasswordState : BaseState
    {
        public ChangePasswordState(
            IStateContext stateContext,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent) : base(
            stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new ChangePasswordStep(this, StateContext.NavigationMediator);
        }

        /// <summary>
        /// Returns at once, because the work runs in the lambda handed to TryNavigationAction, so
        /// callers get no task to await.
        /// </summary>
        public void ChangePasswordAsync(ChangePasswordViewModel changePasswordViewModel)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var currentPassword = changePasswordViewModel.CurrentPassword.Value;
                    var newPassword = changePasswordViewModel.NewPassword.Value;

                    var result = LocalCredentialComponent.ChangePassword(currentPassword, newPassword);
                    if (result)
                    {
                        // Popping first matters: the Peek that follows then yields the entry
                        // beneath, so the success step receives both that earlier step and the
                        // change-password step being left.
                        var currentStep = TransitionHistory.Pop();

                        var restorePassStep = ShowStep(new Steps.DocumentIdentitySuccess.DocumentIdentitySuccessStep(this, StateContext.NavigationMediator,
                            TransitionHistory.Peek().Step, currentStep.Step));

                        return new TransitionIntent(currentStep.Step, restorePassStep);
                    }

                    // On a false result nothing is popped, so Peek here is still the
                    // change-password step; the error message goes on its view model and null
                    // means no transition.
                    TransitionHistory.Peek().Step.ViewModel.Messages.Add(new PageMessage()
                    {
                        Type = "ERROR",
                        Description = "The password you entered was invalid"
                    });

                    return null;
                }
                catch (Exception ex)
                {
                    // Any exception, including one from ChangePassword, goes to OnExceptionAsync,
                    // and the user moves from the current step to whichever step that returns.
                    var currentStep = GetCurrentStep();

                    var exStepInfo = await OnExceptionAsync(ex);

                    return new TransitionIntent(currentStep, exStepInfo);
                }
            });
        }
    }
}
