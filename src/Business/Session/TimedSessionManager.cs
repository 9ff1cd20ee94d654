/*
 * Adds two timers to SessionManager, one for inactivity and one for the maximum session length,
 * both started after any authenticated login and stopped on logout or reset. Whichever fires first
 * stops the other and logs out with its own reason. A login starts only a timer that is not
 * already enabled, so a keystore login after a password login keeps the running timers.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Business.Session
{
	public class TimedSessionManager : SessionManager
    {
        private readonly IDeviceActivityTimer _inactivityTimer;
        private readonly ITimer _maximumSessionTimer;

        public TimedSessionManager(
            IDeviceActivityTimer inactivityTimer,
            ITimer maximumSessionTimer,
            ISession session,
            IAuthenticationComponent authenticationComponent,
            ILogger logger)
            : base(session, authenticationComponent, logger)
        {
            _inactivityTimer = inactivityTimer;
            _maximumSessionTimer = maximumSessionTimer;
        }

        public override async Task<LoginResult> LoginUsingPasswordAsync(string password)
        {
            var result = await base.LoginUsingPasswordAsync(password);

            // This checks Authenticated only, so a login the base did not store in the session,
            // such as a keystore-state result from a password login, still starts the timers.
            if (result.Authenticated)
            {
                StartTimer();
            }

            return result;
        }

        public override async Task<LoginResult> LoginUsingBiometricAsync()
        {

            var result = await base.LoginUsingBiometricAsync();

            if (result.Authenticated)
            {
                StartTimer();
            }

            return result;
        }

        public override async Task<LoginResult> LoginUsingKeystoreAsync()
        {
            var result = await base.LoginUsingKeystoreAsync();

            if (result.Authenticated)
            {
                StartTimer();
            }

            return result;
        }

        private void StartTimer()
        {
            // If either timer is missing, neither one is started.
            if (_inactivityTimer != null && _maximumSessionTimer != null)
            {
                Logger.Info("Starting timeout timers.");

                if (!_inactivityTimer.Enabled)
                {
                    _inactivityTimer.Start(OnActivityTimerExpired);
                }

                if (!_maximumSessionTimer.Enabled)
                {
                    _maximumSessionTimer.Start(OnMaximumTimerExpired);
                }
            }
        }

        public override void Reset()
        {
            base.Reset();
            _inactivityTimer.Stop();
            _maximumSessionTimer.Stop();
        }

        public override void Logout(LogoutReason sessionExpiryReason)
        {
            // The base Logout assigns the expired context first, and then both timers stop.
            base.Logout(sessionExpiryReason);
            _inactivityTimer.Stop();
            _maximumSessionTimer.Stop();
        }

        private void OnMaximumTimerExpired()
        {
            // Stops the other timer before logging out with MaximumTimeoutReached; Logout then
            // stops both timers again.
            _inactivityTimer.Stop();
            Logger.Info("Executing timeout timer callback.");
            Logout(LogoutReason.MaximumTimeoutReached);
        }

        private void OnActivityTimerExpired()
        {
            // Same order as the maximum timer callback, but with InactivityTimeoutReached as the
            // reason.
            _maximumSessionTimer.Stop();
            Logger.Info("Executing timeout timer callback.");
            Logout(LogoutReason.InactivityTimeoutReached);
        }
    }
}
