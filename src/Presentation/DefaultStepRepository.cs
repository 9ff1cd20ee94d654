/*
 * Chooses the next step by asking the rules engine for a business state, mapping that state to a
 * state type through a fixed dictionary, resolving the type from the dependency service and
 * beginning it. It also builds the launch step, dead-end steps for failures, and an optional
 * version-upgrade step from the version configuration. Validating a state reverses the same
 * dictionary and checks the result against the rules engine's list of states. A logged-out
 * notification starts a fresh next-step lookup and publishes it as a transition request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.VersionUpgrade;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.States;
using pribeRel.Presentation.States.Linking;
using pribeRel.Presentation.States.Dashboard;
using pribeRel.Presentation.Steps;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation
{
    public class DefaultStepRepository : IStepRepository, IStepEvaluator
    {
        private readonly IVersionComponent _versionComponent;
        private readonly IRulesEngine _rulesEngine;
        private readonly IDependencyService _dependencyService;
        private readonly IProcessInformation _processInformation;
        private readonly ILogger _logger;
        private readonly ILocalCredentialComponent _localCredential;
        private readonly IEventService _eventService;
        /// <summary>
        /// Every state type in this map is distinct, so the reverse lookup by type finds at most
        /// one entry. A new business state needs an entry here, or GetNextStepAsync throws and
        /// IsValidState cannot recognise its type.
        /// </summary>
        private readonly Dictionary<BusinessState, Type> _businessStateAndTypeMapping;
        private readonly ILogShipperComponent _logShipperComponent;
        public DefaultStepRepository(
            IEventService eventService,
            ILogger logger,
            IProcessInformation processInformation,
            IDependencyService dependencyService,
            IVersionComponent versionComponent,
            ILocalCredentialComponent localCredential,
            IRulesEngine rulesEngine, 
            ILogShipperComponent logShipperComponent)
        {
            _logger = logger;
            _processInformation = processInformation;
            _dependencyService = dependencyService;
            _versionComponent = versionComponent;
            _rulesEngine = rulesEngine;
            _localCredential = localCredential;
            _eventService = eventService;
            _logShipperComponent = logShipperComponent;

            // The UserLoggedOut notification is handled by OnSessionExpired.
            _eventService.Subscribe<object>(this, Services.Event.Contract.EventKey.UserLoggedOut, OnSessionExpired);

            _businessStateAndTypeMapping = new Dictionary<BusinessState, Type>
            {
                { BusinessState.AccountSetup, typeof(AccountSetupState) },
                { BusinessState.VersionUpgrade, typeof(VersionUpgradeState) },
                { BusinessState.Authenticate, typeof(AuthenticateState) },
                { BusinessState.Email, typeof(EmailState) },
                { BusinessState.EmailVerification, typeof(EmailVerificationState) },
                { BusinessState.PersonalDetails, typeof(PersonalDetailsState) },
                { BusinessState.Logout, typeof(LogoutState) },
                { BusinessState.Dashboard, typeof(DefaultDashboardState) },
                { BusinessState.LinkingContinuation, typeof(LinkingContinuationState) },
                { BusinessState.ZeroProofing, typeof(DashboardState) },
                { BusinessState.Passport, typeof(PassportState) },
                { BusinessState.Medicare, typeof(MedicareState) },
                { BusinessState.DriverLicence, typeof(DriverLicenceState) },
                { BusinessState.BindingFailed, typeof(BindingFailedState) },
                { BusinessState.LinkingDocumentOption, typeof(LinkingState) },
                { BusinessState.BirthCertificate, typeof(BirthCertificateState) },
                { BusinessState.ImmiCard, typeof(ImmiCardState) },
                { BusinessState.AustralianVisa, typeof(AustralianVisaState) },
                { BusinessState.CitizenshipCertificate, typeof(CitizenshipCertificateState) },
                { BusinessState.FacialVerification, typeof(FacialVerificationState)},
            };
        }

        /// <summary>
        /// Gets the first step to be presented to the user after the application has been launched.
        /// </summary>
        /// <returns>The launcher step, or a dead end step if there is an error.</returns>
        public async Task<StepInfo> GetInitialStepAsync()
        {
            try
            {
                // Any failure while beginning the launcher becomes a dead-end step, so callers
                // never see an exception from this method.
                return await _dependencyService.Resolve<LauncherState>().BeginStateAsync();
            }
            catch (CodedException ex)
            {
                // Only this one code gets a recoverable dead end with no previous step. Other
                // coded exceptions go to DeadEndState.OnExceptionAsync.
                if (IsCertificatePinningError(ex.Code))
                {
                    // NavigateToAppStore is passed as a delegate, so the store step is built only
                    // when the error invokes it.
                    return await GetRecoverableDeadEndStepAsync(new CertificatePinningPresentationError(ex.Code, NavigateToAppStore), null);
                }

                return await GetDeadEndFromException(ex);
            }
            catch (Exception e)
            {
                return await GetDeadEndFromException(e);
            }
        }

        private bool IsCertificatePinningError(string errorCode)
        {
            return "CER000001" == errorCode;
        }

        private IStep NavigateToAppStore()
        {
            var navigateToStoreStep = _dependencyService.Resolve<RecoverableDeadEndState>();
            return new NavigateToStoreStep(navigateToStoreStep);
        }

        private async Task<StepInfo> GetDeadEndFromException(Exception e)
        {
            var deadEndState = _dependencyService.Resolve<DeadEndState>();
            
            return await deadEndState.OnExceptionAsync(e);
        }

        public StepInfo GetDeadEndStep(PresentationError error)
        {
            var deadEndState = _dependencyService.Resolve<DeadEndState>();

            // Blocks on the task's Result because this method returns synchronously. A failure
            // inside BeginStateAsync surfaces as an AggregateException.
            return deadEndState.BeginStateAsync(null, Command.Continue, error).Result;
        }

        public async Task<StepInfo> GetRecoverableDeadEndStepAsync(PresentationError error, StepInfo previousStep)
        {
            var deadEndState = _dependencyService.Resolve<RecoverableDeadEndState>();

            // Passing previousStep lets the recoverable dead end refer back to the step the user
            // was on.
            var state = await deadEndState.BeginStateAsync(previousStep, Command.Continue, error);
            return state;
        }

        public async Task<StepInfo> GetNextStepAsync(StepInfo currentStep = null, IViewModel viewModel = null)
        {
            // The state is worked out afresh from the process information on every call.
            var businessState = _rulesEngine.FindNextState(_processInformation);
            _logger.Debug("BusinessState: " + businessState.ToString());

            // Throws ArgumentOutOfRangeException if the rules engine returns a state with no
            // mapping.
            var type = GetTypeByBusinessState(businessState);

            // The cast requires every mapped type to implement IState.
            var stepState = (IState) _dependencyService.Resolve(type);

            return await stepState.BeginStateAsync(currentStep, viewModel: viewModel);
        }

        public async Task<StepInfo> GetVersionUpgradeStepAsync(StepInfo parentStep = null)
        {
            // Returns null whenever no upgrade step applies: the upgrade was already actioned, the
            // configuration call failed, or no link targets the upgrade page.
            if (_processInformation.UpgradeActioned)
            {
                return null;
            }

            var configurationResult = await _versionComponent.GetConfigurationAsync();
            if (!configurationResult.Successful)
            {
                return null;
            }

            var upgradeLink = configurationResult.Response.Links.FirstOrDefault(link => link.Target == TargetType.UpgradePage);
            if (upgradeLink == null)
            {
                return null;
            }

            // The second argument is true exactly when the configuration lists no capabilities.
            var context = new VersionUpgradeContext(upgradeLink.Url, !configurationResult.Response.Capabilities.Any());

            var state = _dependencyService.Resolve<VersionUpgradeState>();

            return await state.BeginStateAsync(parentStep, Command.Continue, context);

        }

        public bool IsValidState(IState state)
        {
            var validStates = _rulesEngine.AllStates(_processInformation);
            // A type missing from the map yields default(BusinessState). That value counts as
            // valid only if the rules engine happens to list it.
            var stateToFind = GetBusinessStateByType(state.GetType());

            return validStates.Contains(stateToFind);
        }

        private async void OnSessionExpired(object navigationHandled)
        {
            // The payload is a boxed bool. True means navigation was already handled, so nothing
            // happens; null or false triggers a new next-step lookup.
            if (navigationHandled != null && (bool)navigationHandled)
            {
                return;
            }

            // Published with no source step. NavigationMediator queues it at Security priority,
            // and its precondition lets a source-less intent run while the session is Expired.
            _eventService.Publish(Services.Event.Contract.EventKey.TransitionRequested, new TransitionIntent(null, await GetNextStepAsync()));
        }

        private Type GetTypeByBusinessState(BusinessState businessState)
        {
            if (_businessStateAndTypeMapping.TryGetValue(
                businessState,
                out Type stateType))
            {
                return stateType;
            }

            throw new ArgumentOutOfRangeException(nameof(businessState));
        }

        private BusinessState GetBusinessStateByType(Type type)
        {
            // When nothing matches, FirstOrDefault returns a default pair, so the key is
            // default(BusinessState).
            return _businessStateAndTypeMapping.FirstOrDefault(x => x.Value == type).Key;
        }
    }
}
