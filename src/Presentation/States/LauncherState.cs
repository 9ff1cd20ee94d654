/*
 * Chooses the first screen at app start. On a first run it wipes the stored credentials; on later
 * runs it runs the migration handler instead. It then saves the current application context and
 * fetches the configuration. A failed fetch ends in a business-error transition. A successful
 * fetch is kept in _versionResponse, and the launch then goes one of three ways. An outage alert
 * that is active now shows the launcher step. Otherwise a registered device hands over to
 * AuthenticateState, and any other device hands over to AccountSetupState. The result of whichever
 * state takes over is returned as this state's step.
 */
namespace pribeRel.Presentation.States
{
    using System.Linq;
    using System.Threading.Tasks;

    using Contract.Steps.Authenticate;
    using Contract.Steps.Loading;
    using Contract.Steps.Loading.Alert;

    using Services.Connectivity.Contract;
    using Services.Date;
    using Services.Migration.Contract;

    using Steps;

    public class LauncherState : BaseState
    {
        private readonly IConnectivity                                _connectivity;
        private readonly AuthenticateState                            _authenticateState;
        private readonly AccountSetupState                            _accountSetupState;
        private          IMigrationHandler                            _migrationHandler;
        private readonly IApplicationContextFactory                   _applicationContextFactory;
        /// <summary>
        /// Set only by BeginStateAsync from the configuration response, so it holds the
        /// configuration of the most recent launch.
        /// </summary>
        private          Business.Contract.Model.VersionResponseModel _versionResponse;

        public LauncherState(
            IStateContext stateContext,
            Business.Contract.Component.ILocalCredentialComponent localCredentialComponent,
            AuthenticateState authenticateState,
            AccountSetupState accountSetupState, 
            Business.Contract.Component.IDeviceRegistrationComponent deviceRegistrationComponent, 
            Business.Contract.Component.ILogShipperComponent logShipperComponent, 
            IMigrationHandler migrationHandler, 
            IConnectivity connectivity, 
            IApplicationContextFactory applicationContextFactory) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent)
        {
            _authenticateState                 = authenticateState;
            _accountSetupState                 = accountSetupState;
            _migrationHandler                  = migrationHandler;
            _connectivity                      = connectivity;
            _applicationContextFactory         = applicationContextFactory;
        }

        public override async Task<Contract.States.StepInfo> BeginStateAsync(Contract.States.StepInfo currentStep = null,
            Contract.Transition.Command command = Contract.Transition.Command.Replace, Contract.IViewModel viewModel = null)
        {
            // The flag is reset here, so migration is skipped on the very first launch and runs on
            // every launch after it.
            if (LocalCredentialComponent.FirstRun)
            {
                LocalCredentialComponent.Clear();
                LocalCredentialComponent.FirstRun = false;
            }
            else
            {
                // do migration
                try
                {
                    _migrationHandler.PerformMigration();
                }
                catch (System.Exception e)
                {
                    // A failed migration ends the launch here, before the context is saved or the
                    // configuration is fetched.
                    return await OnExceptionAsync(e);
                }
            }

            // save the current context for subsequent application version changes
            _applicationContextFactory.SaveCurrentContext();

            // Get connectivity and url here to check for connectivity issues at app-start

            var configurationResult = await StateContext.VersionComponent.GetConfigurationAsync();

            // Returning here means RegisterMonitor is reached only after the configuration call
            // succeeds.
            if (!configurationResult.Successful)
                return await TransitionOnBusinessErrorAsync(configurationResult.Error);

            _connectivity.RegisterMonitor();

            _versionResponse = configurationResult.Response;

            // Display Outage Alert
            var alerts = _versionResponse.Alerts
                .Where(alert => alert.SystemOutage
                                && alert.StartDateTime.ToUniversalTime() <= ServerDateTime.UtcNow
                                && alert.EndDateTime.ToUniversalTime() > ServerDateTime.UtcNow);

            // The query is lazy, so Any and the ordering below each rerun the filter against
            // ServerDateTime.UtcNow. The start bound is inclusive and the end bound is exclusive.
            // For example, an alert from 09:00 to 10:00 UTC is shown at 09:00 and 09:59 but not at
            // 10:00. Only the earliest-starting alert is shown, even when several are active.
            if (alerts.Any())
                return ShowStep(CreateInitialStep(
                    new LauncherStepViewModel(
                        alerts
                            .OrderBy(alert => alert.StartDateTime) // Only pick one alert to display and the earliest one to display
                            .Select(alert => new OutageAlert(alert.Message, StateContext.Mapper.Map<Contract.Steps.AlertType>(alert.Type), alert.AlertKey))
                            .First()
                )));
            
            // The login context carries the biometric-challenge choice and the password status,
            // that is, the remaining attempts and the lockout delay. AuthenticateState uses these
            // to set up its login.
            if (LocalCredentialComponent.IsRegistered())
            {
                var status = LocalCredentialComponent.GetPasswordStatus();

                return await _authenticateState.BeginStateAsync(
                    null,
                    Contract.Transition.Command.Replace,
                    new LoginContext(LocalCredentialComponent.ShowBiometricChallenge(),
                        new PasswordStatus(status.RemainingAttempts, status.LockedDelay)));
            }

            // An unregistered device starts account setup with no history step and no view model.
            return await _accountSetupState.BeginStateAsync(null, Contract.Transition.Command.Replace, null);
        }

        /// <summary>
        /// Because of the as cast, a view model of any other type reaches LauncherStep as null.
        /// </summary>
        protected override Contract.IStep CreateInitialStep(Contract.IViewModel viewModel) =>
            new LauncherStep(this, viewModel as LauncherStepViewModel);
    }
}
