/*
 * Drives the account setup flow as a state whose steps call back into it: the initial
 * AccountSetupStep leads to onboarding, an existing-user alert, recovery or the terms and
 * conditions page, and accepting the terms starts the POI process and finalises the state. Each
 * navigating method hands NavigationMediator.TryNavigationAction an async lambda that builds a
 * TransitionIntent from the step being left to the StepInfo that ShowStep or a helper returns.
 * Business failures become steps through TransitionOnBusinessErrorAsync, and caught exceptions
 * become steps through OnExceptionAsync, so those lambdas yield an intent instead of throwing.
 * Declining the terms restarts the flow from an AccountSetupState resolved through the dependency
 * service.
 */
using System;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.AccountSetup;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.Alerts;
using pribeRel.Services.Dependency.Contract;
using StartPoiModel = pribeRel.Business.Contract.Model.StartPoiModel;
using TermsAndConditionsStep = pribeRel.Presentation.Steps.TermsAndConditionsStep;

namespace pribeRel.Presentation.States
{
    public class AccountSetupState : BaseState
    {
        /// <summary>
        /// Used only to resolve an AccountSetupState when the terms are declined.
        /// </summary>
        private readonly IDependencyService _dependencyService;
        /// <summary>
        /// Supplies the terms URL and version that TermsAndConditionsStep shows.
        /// </summary>
        private readonly ITermsAndConditionsComponent _termsAndConditionsComponent;

        private readonly IPoiComponent _poiComponent;

        public AccountSetupState(
            IStateContext stateContext,
            IDependencyService dependencyService,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent,
            IPoiComponent poiComponent,
            ITermsAndConditionsComponent termsAndConditionsComponent
        ) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent
        )
        {
            _dependencyService = dependencyService;
            _poiComponent = poiComponent;
            _termsAndConditionsComponent = termsAndConditionsComponent;
        }

        /// <summary>
        /// The flow opens on AccountSetupStep, which receives this state so its actions can call
        /// back into the methods below.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new AccountSetupStep(
                this,
                StateContext.NavigationMediator
            );
        }

        /// <summary>
        /// ShowStep returns the StepInfo for the onboarding step, and the intent pairs it with the
        /// step that GetCurrentStep reports.
        /// </summary>
        public void ShowOnboarding()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var nextStep =
                            ShowStep(new OnBoardingStep(
                                this,
                                StateContext.NavigationMediator
                            ));

                        return new TransitionIntent(GetCurrentStep(), nextStep);
                    }
                    catch (Exception exception)
                    {
                        // An exception from building or showing the step is turned into a StepInfo
                        // by OnExceptionAsync, so the mediator still gets an intent rather than
                        // the exception.
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// Recovery does not navigate within this flow; it hands off to ResetApplication from the
        /// base state.
        /// </summary>
        public void OnRecover()
        {
            ResetApplication();
        }

        /// <summary>
        /// Shows the alert for a user who already has an account; its Continue leads to
        /// ShowTermsAndConditionsAsync and its Cancel to NavigateBack.
        /// </summary>
        public void OnExistingAccount()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var nextStep =
                            ShowStep(new ExistingUserAlertStep(
                                this,
                                StateContext.NavigationMediator
                            ));

                        return new TransitionIntent(GetCurrentStep(), nextStep);
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// The terms link is fetched before any step is built, so the terms page is only created
        /// after a successful fetch that supplies its URL and version.
        /// </summary>
        public void ShowTermsAndConditionsAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var termsAndConditionsLinkResult =
                            await _termsAndConditionsComponent.GetTermsAndConditionsAsync();

                        // On a failed fetch the business error is mapped to a step and command,
                        // which ShowStep then displays instead of the terms page.
                        if (termsAndConditionsLinkResult.Successful == false)
                        {
                            StepInfo nextStep = await TransitionOnBusinessErrorAsync(
                                termsAndConditionsLinkResult.Error
                            );

                            return new TransitionIntent(
                                GetCurrentStep(),
                                ShowStep(
                                    nextStep.Step,
                                    nextStep.Command
                                )
                            );
                        }

                        // Captured before ShowStep runs, so the intent's origin is the step that
                        // was current when the terms request finished.
                        var currentStep = GetCurrentStep();

                        var nextStepInfo =
                            ShowStep(new TermsAndConditionsStep(
                                this,
                                StateContext.NavigationMediator,
                                termsAndConditionsLinkResult.Response.Url,
                                termsAndConditionsLinkResult.Response.Version
                            ));

                        return new TransitionIntent(currentStep, nextStepInfo);
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// Maps the terms view model to a StartPoiModel through the shared mapper and starts the
        /// POI process with it; success finalises the state with Command.Reset, while a business
        /// error is shown as its mapped step.
        /// </summary>
        public void AcceptTermsAndConditionsAsync(
            TermsAndConditionsViewModel viewModel
        )
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var model = StateContext.Mapper.Map<StartPoiModel>(viewModel);

                        BusinessResult<pribeRel.Business.Contract.Model.PoiResponseModel> response =
                            await _poiComponent.StartPoiAsync(model);

                        if (response.Successful == false)
                        {
                            StepInfo nextStep =
                                await TransitionOnBusinessErrorAsync(response.Error);

                            return new TransitionIntent(
                                GetCurrentStep(),
                                ShowStep(nextStep.Step, nextStep.Command)
                            );
                        }

                        // FinaliseStateAsync is given the terms view model and Command.Reset, and
                        // the StepInfo it returns becomes the intent's target.
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await FinaliseStateAsync(
                                viewModel,
                                Command.Reset
                            )
                        );
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// Shows a confirmation step for the terms; this lambda has no try/catch of its own, so any
        /// exception from ShowStep goes to TryNavigationAction itself.
        /// </summary>
        public void ShowTermsAndConditionsConfirmationAsync(
            TermsAndConditionsViewModel viewModel
        )
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    var currentStep = GetCurrentStep();

                    var nextStep =
                        ShowStep(new TermsAndConditionsConfirmStep(
                            this,
                            StateContext.NavigationMediator
                        ));

                    return new TransitionIntent(currentStep, nextStep);
                }
            );
        }

        /// <summary>
        /// Declining the terms restarts account setup: an AccountSetupState is resolved and begun
        /// with no current step, Command.Reset and no view model, and the intent moves to the step
        /// it returns.
        /// </summary>
        public void OnTermsAndConditionsDeclinedAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    // Resolution happens outside the try block, so a failure to resolve or cast is
                    // not routed through OnExceptionAsync.
                    var state = (IState) _dependencyService.Resolve(
                        typeof(AccountSetupState)
                    );

                    try
                    {
                        var nextStep = await state.BeginStateAsync(
                            null,
                            Command.Reset,
                            null
                        );

                        return new TransitionIntent(GetCurrentStep(), nextStep);
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }
    }
}
