/*
 * Drives the registration flow from onboarding through the terms and conditions, as a state whose
 * entry step is always the onboarding step. Each public method hands an async lambda to
 * NavigationMediator.TryNavigationAction, and the lambda returns a TransitionIntent that pairs the
 * current step with the destination. Failed business responses go through
 * TransitionOnBusinessErrorAsync, and caught exceptions go through OnExceptionAsync, both
 * inherited from BaseState. Accepting the terms starts the PoI process and then finalises this
 * state. Declining resolves AccountSetupState and begins it, and both of these paths use the
 * ViewPribeRelInformation command.
 */
using System;
using AutoMapper;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation.States
{
    public class InitialRegistrationState: BaseState
    {
        /// <summary>
        /// Supplies the terms URL and version that TermsAndConditionsStep receives.
        /// </summary>
        private readonly ITermsAndConditionsComponent _termsAndConditionsComponent;
        /// <summary>
        /// Called with the mapped view model when the user accepts the terms.
        /// </summary>
        private readonly IPoiComponent _poIComponent;
        /// <summary>
        /// Used only to resolve AccountSetupState when the user declines the terms.
        /// </summary>
        private readonly IDependencyService _dependencyService;

        public InitialRegistrationState(IStepRepository stepRepository, IVersionComponent versionComponent, ITermsAndConditionsComponent termsAndConditionsComponent, IPoiComponent poIComponent, IDependencyService dependencyService, ILogger logger, IDeviceRegistrationComponent deviceRegistrationComponent, ILocalCredentialComponent localCredentialComponent, ILogShipperComponent logShipperComponent, IMapper mapper, INavigationMediator navigationMediator) : base(stepRepository, versionComponent, logger, localCredentialComponent, deviceRegistrationComponent, logShipperComponent, mapper, navigationMediator)
        {
            _termsAndConditionsComponent = termsAndConditionsComponent;
            _poIComponent = poIComponent;
            _dependencyService = dependencyService;
        }

        /// <summary>
        /// The view model is ignored, so every entry into this state starts on the onboarding step.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return new OnBoardingStep(this, NavigationMediator);
        }

        public void ShowTermsAndConditionsAsync()
        {
            // The method returns straight away. The fetch and the choice of destination happen
            // inside the lambda that the mediator runs.
            NavigationMediator.TryNavigationAction(async () =>
            {
                try
                { 
                    var response = await _termsAndConditionsComponent.GetTermsAndConditionsAsync();

                    if (!response.Successful)
                    {
                        // A failed response is mapped by the base state to an error step and
                        // command, and that step is shown instead of the terms.
                        var info = await TransitionOnBusinessErrorAsync(response.Error);
                        return new TransitionIntent(GetCurrentStep(), ShowStep(info.Step, info.Command));
                    }
                    // Read after the await, so it is the step that is current when the response
                    // arrives.
                    var from = GetCurrentStep();

                    var to = ShowStep(new TermsAndConditionsStep(this, NavigationMediator, response.Response.Url, response.Response.Version));

                    return new TransitionIntent(from, to);

                }
                catch (Exception e)
                {
                    // Exceptions from the component call or from ShowStep both end here, and
                    // OnExceptionAsync supplies the destination.
                    var from = GetCurrentStep();

                    var toInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(from, toInfo);
                }
            });
        }

        public void AcceptTermsAndConditionsAsync(TermsAndConditionsViewModel viewModel)
        {
            NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // AutoMapper throws if no map from TermsAndConditionsViewModel to
                    // StartPoiModel is configured, and that exception lands in the catch below.
                    var response =  await _poIComponent.StartPoiAsync(Mapper.Map<StartPoiModel>(viewModel));
                    if (!response.Successful)
                    {
                        var info = await TransitionOnBusinessErrorAsync(response.Error);
                        return new TransitionIntent(GetCurrentStep(), ShowStep(info.Step, info.Command));
                    }

                    var from = GetCurrentStep();

                    // On success the destination comes from finalising the state, not from
                    // ShowStep as on the error path.
                    var to = await FinaliseStateAsync(viewModel, Contract.Transition.Command.ViewPribeRelInformation);

                    return new TransitionIntent(from, to);

                }
                catch (Exception e)
                {
                    var from = GetCurrentStep();

                    var toInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(from, toInfo);
                }
            });
        }


        public void ShowTermsAndConditionsConfirmationAsync(TermsAndConditionsViewModel viewModel)
        {
            NavigationMediator.TryNavigationAction(async () =>
            {
                var from = GetCurrentStep();
                // There is no component call or try/catch here, so the confirmation step is shown
                // directly.
                var to = ShowStep(new TermsAndConditionsConfirmStep(this,NavigationMediator));
                return new TransitionIntent(from, to);
            });
        }

        

        public void OnTermsAndConditionsDeclinedAsync()
        {
            NavigationMediator.TryNavigationAction(async () =>
            {
                // Resolution and the cast run outside the try. A failure here is not routed
                // through OnExceptionAsync.
                var state = (IState)_dependencyService.Resolve(typeof(AccountSetupState));

                try
                {
                    // Account setup begins with a null view model and a null last argument, using
                    // the same command as acceptance.
                    var info = await state.BeginStateAsync(null, Contract.Transition.Command.ViewPribeRelInformation, null);
                    return new TransitionIntent(GetCurrentStep(),  info);
                }
                catch (Exception e)
                {
                    var from = GetCurrentStep();

                    var toInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(from, toInfo);
                }
            });
        }
    }
}
