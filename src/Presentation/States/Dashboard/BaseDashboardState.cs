/*
 * Implements the shared behaviour of a dashboard state: it opens the dashboard, keeps the
 * dashboard and account-details steps up to date when authentication changes, and routes each
 * dashboard action to another state or step. BeginStateAsync registers two event handlers before
 * starting. The first refreshes steps already in TransitionHistory when the system authenticates.
 * The second removes both handlers once a transition lands outside the dashboard, account-details
 * and about steps. The navigation handlers all run inside NavigationMediator.TryNavigationAction:
 * they read the current step, build or resolve the next one, and return a TransitionIntent, and
 * any exception is turned into a step by OnExceptionAsync. Subclasses supply the dashboard step
 * and decide whether settings may be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.Alerts;
using pribeRel.Presentation.Steps.Dashboard;
using pribeRel.Presentation.States.Linking;
using pribeRel.Services.Event.Contract;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Presentation.Steps.UpdateEmail;

using pribeRel.Services.Dependency.Contract;

#pragma warning disable 1998

namespace pribeRel.Presentation.States.Dashboard
{
    /// <summary>
    /// Subclasses must implement GetDashboardStep, which becomes the initial step, and
    /// AllowSettingUpdates, which gates OnSettingsAsync.
    /// </summary>
    public abstract class BaseDashboardState : BaseState
    {
        private readonly IDependencyService _dependencyService;
        private readonly IRulesEngine _rulesEngine;
        private readonly IProcessInformation _processInformation;
        private readonly IEventService _eventService;
        /// <summary>
        /// Built in the constructor and used only by GetDocuments to turn rules-engine states into
        /// documents.
        /// </summary>
        private readonly DocumentBuilder _documentBuilder;
        /// <summary>
        /// Used only by OnChangeEmail, to start an email variation process and to read its resource
        /// link.
        /// </summary>
        private readonly IVariationsComponent _variationComponent;

        protected BaseDashboardState(IStateContext stateContext,
             IRulesEngine rulesEngine,
             IProcessInformation processInformation,
             IDependencyService dependencyService,
             IEventService eventService,
             IDeviceRegistrationComponent deviceRegistrationComponent,
             ILocalCredentialComponent localCredentialComponent,
             ILogShipperComponent logShipperComponent,
             ILinkingProcessDocumentCreator linkingProcessDocumentCreator,
             IVariationsComponent variationComponent) :
            base(
                stateContext,
                localCredentialComponent,
                deviceRegistrationComponent,
                logShipperComponent)
        {
            _dependencyService = dependencyService;
            _rulesEngine = rulesEngine;
            _processInformation = processInformation;
            // Built from the injected creator and the same process information that GetDocuments
            // later passes to the rules engine, so both work from one process instance.
            _documentBuilder = new DocumentBuilder(linkingProcessDocumentCreator, processInformation);
            _eventService = eventService;
            _variationComponent = variationComponent;
        }

        public override Task<StepInfo> BeginStateAsync(StepInfo currentStep = null, Command command = Command.Begin,
            IViewModel viewModel = null)
        {
            // Keyed on this instance so the TransitionCompleted handler can remove it later; it
            // fires on every system-authenticated event while the state stays subscribed, not only
            // once. Abandoned and Undetermined contexts are ignored, matching the same check in
            // GetFirstName.
            _eventService.Subscribe<IAuthenticationContext>(this, EventKey.SystemAuthenticated, authContext =>
            {
                if (authContext.AuthenticatedState == AuthenticationState.Abandoned ||
                    authContext.AuthenticatedState == AuthenticationState.Undetermined)
                    return;


                // Walks the whole history rather than only the top step, so dashboard and
                // account-details steps that are not currently visible also show fresh data when
                // the user returns to them.
                foreach (var stepInfo in TransitionHistory)
                {
                    if (stepInfo.Step is DashboardStep dashboardEntry)
                    {
                        // The name comes from the event's context, but the strength comes from the
                        // current session's process level through GetAuthStrength, not from
                        // authContext.
                        dashboardEntry.Update(GetFirstName(authContext), GetAuthStrength(), authContext.Current.HasSystemIdentity);
                    }
                    else if (stepInfo.Step is AccountDetailsStep accountDetailsStep)
                    {
                        var identity = authContext.Current.PribeRelentity;
                        // With no identity the account-details step is not updated and keeps its
                        // previous values.
                        if (identity != null)
                        {
                            accountDetailsStep.Update(
                                identity.FirstName, identity.LastName, identity.EmailAddress, identity.DateOfBirth,
                                GetAuthStrength(), GetProcessState());
                        }
                    }
                }
            });

            // Removes both subscriptions as soon as a transition ends on any step other than
            // dashboard, account details or about. For example, dashboard to About keeps them, but
            // dashboard to a document state's step drops them until BeginStateAsync runs again.
            _eventService.Subscribe<TransitionIntent>(this, EventKey.TransitionCompleted, intent =>
            {
                if (!(intent.ToStep is DashboardStep) && !(intent.ToStep is AccountDetailsStep) &&
                    !(intent.ToStep is AboutStep))
                {
                    _eventService.UnSubscribe<IAuthenticationContext>(this, EventKey.SystemAuthenticated);
                    _eventService.UnSubscribe<TransitionIntent>(this, EventKey.TransitionCompleted);
                }
            });

            // The caller's currentStep is not forwarded; base always receives null here, and only
            // the command and view model are passed on.
            return base.BeginStateAsync(currentStep: null, command: command, viewModel: viewModel);
        }

        public void OnAboutAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var originalStep = GetCurrentStep();

                    // The StepInfo returned by ShowStep becomes the transition target; the version
                    // shown comes from the application's metadata.
                    var step = ShowStep(new AboutStep(
                        state: this,
                        navigationMediator: StateContext.NavigationMediator,
                        currentVersion: StateContext.Application.ApplicationMetaData.Version
                    ));

                    return new TransitionIntent(originalStep, step);
                }
                catch (Exception exception)
                {
                    // The step is read again in the catch block because the try block's variable
                    // is out of scope there.
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnAccountDetailsAsync(Command command)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var originalStep = GetCurrentStep();
                    // The close-cross style of back control is used only when the step is opened
                    // with Command.Action, and the same command is passed to ShowStep.
                    var step = ShowStep(new AccountDetailsStep(
                            state: this,
                            navigationMediator: StateContext.NavigationMediator,
                            session: StateContext.Application.CurrentSession,
                            showCrossForBack: command == Command.Action,
                            application: StateContext.Application),
                        command);

                    return new TransitionIntent(originalStep, step);
                }
                catch (Exception exception)
                {
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnSettingsAsync()
        {
            // Checked before anything is queued with the mediator, so a disallowed settings
            // request creates no navigation at all.
            if (!AllowSettingUpdates())
            {
                return;
            }

            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    // Settings starts from the top of TransitionHistory and also receives
                    // AllowSettingUpdates(), which is evaluated a second time here inside the
                    // queued action.
                    var stateStep = await _dependencyService.Resolve<SettingsState>().BeginSettings(TransitionHistory.Peek(), Command.Settings, AllowSettingUpdates());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnPassport()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    // The same pattern is used by the document handlers below: a fresh state is
                    // resolved from the dependency service on each call and started with the first
                    // history entry as its starting step.
                    var step = await _dependencyService.Resolve<PassportState>().BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, step);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnMedicare()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await
                        _dependencyService.Resolve<MedicareState>().BeginStateAsync(TransitionHistory.Peek());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnDriverLicenceAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<DriverLicenceState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnLinking()
        {
            // Runs OnLinkingInternal on the default thread-pool scheduler, so OnLinking returns
            // before TryNavigationAction is even called. The other handlers call the mediator on
            // the caller's thread.
            Task.Factory.StartNew(OnLinkingInternal, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        private void OnLinkingInternal()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<LinkingState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnBirthCertificateAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<BirthCertificateState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnImmiCard()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<ImmiCardState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnChangeEmail()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The variation call decides one of three outcomes: incomplete gives no
                    // transition, any other failure shows an alert, and success moves on to the
                    // update-email state.
                    var proofingResponseModel = await _variationComponent.CreateEmailVariationProcessAsync();
                    if (!proofingResponseModel.Successful)
                    {
                        if (proofingResponseModel.IsIncomplete)
                        {
                            // A null intent is returned in place of a TransitionIntent when the
                            // process is incomplete, so the mediator receives nothing to
                            // transition to.
                            return null;
                        }
                        else
                        {
                            // The error message is converted to a PageMessage through the
                            // context's AutoMapper instance. The alert's back action is
                            // NavigateBack, so leaving the alert uses the same back logic as the
                            // dashboard.
                            var updateEmailAlertPageMessage = StateContext.Mapper.Map<PageMessage>(proofingResponseModel.Error.ErrorMessage);

                            var step = GetCurrentStep();

                            var updateEmailAlertStep = new UpdateEmailAlertStep(NavigateBack, StateContext.NavigationMediator, updateEmailAlertPageMessage);

                            var updateProfileStepInfo = ShowStep(updateEmailAlertStep);
                            return new TransitionIntent(step, updateProfileStepInfo);
                        }
                    }

                    var originalStep = GetCurrentStep();

                    // The resource link is derived from the successful response and passed to the
                    // update-email state inside UpdateEmailContext.
                    var resourceLink = _variationComponent.GetResourceLink(proofingResponseModel);

                    var stateStep = await _dependencyService.Resolve<UpdateEmailState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault(), Command.Begin,
                            new UpdateEmailContext(resourceLink));
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnCitizenshipCertificate()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<CitizenshipCertificateState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnAustralianVisa()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<AustralianVisaState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void OnFacialVerification()
        { 
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                IStep originalStep;
                try
                {
                    originalStep = GetCurrentStep();
                    var stateStep = await _dependencyService.Resolve<FacialVerificationState>()
                        .BeginStateAsync(TransitionHistory.FirstOrDefault());
                    return new TransitionIntent(originalStep, stateStep);
                }
                catch (Exception exception)
                {
                    originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        /// <summary>
        /// The step returned here is used as the initial step through CreateInitialStep.
        /// </summary>
        protected abstract IStep GetDashboardStep();

        /// <summary>
        /// Used by OnSettingsAsync both as a guard and as an argument to the settings state.
        /// </summary>
        protected abstract bool AllowSettingUpdates();

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return GetDashboardStep();
        }

        public virtual IEnumerable<IDocument> GetDocuments(IStep step)
        {
            // The rules engine supplies every state for the current process information, and the
            // builder turns them into documents for the given step. The method is virtual so
            // subclasses can filter or replace the list.
            var availableStates = _rulesEngine.AllStates(_processInformation);
            return _documentBuilder.FromStates(availableStates, step);
        }

        public string GetFirstName()
        {
            // Uses the current session's authentication context and turns the overload's null
            // result into an empty string, so callers of this overload never receive null.
            return GetFirstName(StateContext.Application.CurrentSession.AuthenticatedContext) ?? "";
        }

        /// <summary>
        /// Returns null when authentication is Abandoned or Undetermined, or when there is no
        /// identity. A first name that is null, empty or whitespace falls back to the last name;
        /// for example FirstName " " and LastName "Lee" gives "Lee". An empty last name is returned
        /// as it is.
        /// </summary>
        public string GetFirstName(IAuthenticationContext authContext)
        {
            if (authContext.AuthenticatedState == AuthenticationState.Abandoned ||
                authContext.AuthenticatedState == AuthenticationState.Undetermined)
                return null;

            var identity = authContext.Current.PribeRelentity;
            if (identity == null)
                return null;

            var firstName = identity.FirstName;
            if (string.IsNullOrWhiteSpace(firstName))
            {
                firstName = identity.LastName;
            }

            return firstName;
        }

        /// <summary>
        /// Maps the session's proofing level to a display strength: Proofing200Plus and Proofing200
        /// give Strong, Proofing100 gives Standard, Authenticated gives Basic, and any other level
        /// gives Unknown. The method is virtual so subclasses can change the mapping.
        /// </summary>
        public virtual IdentityProofingInformation GetAuthStrength()
        {
            switch (StateContext.Application.CurrentSession.SessionProcess.ProcessIPLevel)
            {
                case IdentityProofingLevel.Proofing200Plus: //fallthrough
                case IdentityProofingLevel.Proofing200: return IdentityProofingInformation.Strong;
                case IdentityProofingLevel.Proofing100: return IdentityProofingInformation.Standard;
                case IdentityProofingLevel.Authenticated: return IdentityProofingInformation.Basic;
                default: return IdentityProofingInformation.Unknown;
            }
        }

        public ProcessState GetProcessState()
        {
            // Read from the current session's process, the same source GetAuthStrength uses;
            // account-details updates pass this value along.
            return StateContext.Application.CurrentSession.SessionProcess.ProcessState;
        }

        public bool HasSystemIdentity()
        {
            // Reads the current session's context directly, whereas the authentication handler in
            // BeginStateAsync uses the context carried by the event.
            return StateContext.Application.CurrentSession.AuthenticatedContext.Current.HasSystemIdentity;
        }

        public override void NavigateBack()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The full StepInfo is read before GoBack so that the original command is
                    // still available once the history has moved back.
                    var originalStep = GetCurrentStepInfo();
                    var previousStep = GoBack();
                    // A step that was opened with Command.Action is reported as Command.Back when
                    // leaving it, and any other command is kept. For example, account details
                    // opened with Action produces a Back transition, while one opened with Begin
                    // produces Begin.
                    var command = originalStep.Command == Command.Action ? Command.Back : originalStep.Command;
                    return new TransitionIntent(originalStep.Step, previousStep.Step, command);
                }
                catch (Exception exception)
                {
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void ShowIdentityStrengthMessagePopup()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var originalStep = GetCurrentStep();
                    // The popup StepInfo is built directly, not through ShowStep, and is tagged
                    // Command.Action.
                    var step = new StepInfo(
                        new IdentityStrengthMessagePopupActionableStep(this, StateContext.NavigationMediator),
                        Command.Action);

                    return new TransitionIntent(originalStep, step);
                }
                catch (Exception exception)
                {
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }

        public void DismissPopup()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var originalStep = GetCurrentStepInfo();
                    // The target is the top of TransitionHistory read with Peek, not GoBack as in
                    // NavigateBack, so dismissing returns to the step at the top of the history.
                    var step = TransitionHistory.Peek();
                    return new TransitionIntent(originalStep.Step, step);
                }
                catch (Exception exception)
                {
                    var originalStep = GetCurrentStep();
                    var step = await OnExceptionAsync(exception);
                    return new TransitionIntent(originalStep, step);
                }
            });
        }
    }
}
