/*
 * Checks that TimedSessionManager logs out when the first of its two timers runs out, and that it
 * records that timer's LogoutReason. A real password log-in through AuthenticationComponent starts
 * both timers; each theory case makes one timer 200 ms and the other 60 s, so only the short one
 * can fire within the test's 10 s wait.
 */
using System;
using System.Threading;
using pribeRel.Business.Component;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Session;
using pribeRel.Services.Date;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Event.MVVMLight;
using pribeRel.Services.Timer.Contract;
using Xunit;
using Timer = pribeRel.Services.Timer.Common.Timer;

namespace pribeRel.Tests
{
    /// <summary>
    /// Shares ServerDateTime with the other "server time" classes, so xUnit runs them one after
    /// another.
    /// </summary>
    [Collection("server time")]
    public class SessionTimerTests
    {
        /// <summary>The device activity timer with a short duration (the app's runs for 15 minutes).</summary>
        private class ShortActivityTimer : IDeviceActivityTimer
        {
            private readonly Timer _timer;
            public ShortActivityTimer(long milliseconds) => _timer = new Timer(milliseconds);
            public bool Enabled => _timer.Enabled;
            public void Start(Action onExpire) => _timer.Start(onExpire);
            public void Stop() => _timer.Stop();
            public void Pause() => _timer.Pause();
            public void Resume() => _timer.Resume();
            public void Reset() => _timer.Reset();
            public void Expire() => _timer.Expire();
            /// <summary>
            /// User interaction restarts the countdown, and locking the device ends it at once.
            /// </summary>
            public void OnUserInteraction() => _timer.Reset();
            public void OnDeviceLocked() => _timer.Expire();
        }

        [Theory]
        [InlineData(200, 60_000, LogoutReason.InactivityTimeoutReached)]
        [InlineData(60_000, 200, LogoutReason.MaximumTimeoutReached)]
        public void AfterLogIn_TheFirstTimerToExpireLogsOutWithItsReason(long inactivityMs, long maximumMs, LogoutReason expected)
        {
            ServerDateTime.Synchronise(DateTime.UtcNow);
            var storage = new MemoryStorage();
            var passwords = new PasswordManager(storage);
            // The password is stored first, so the log-in below with the same string
            // authenticates.
            passwords.SetUserPassword("Secret#123");
            var events = new MvvmEventService();
            var loggedOut = new ManualResetEventSlim();
            events.Subscribe<object>(this, EventKey.UserLoggedOut, _ => loggedOut.Set());
            var session = new Session(events);
            var inactivity = new ShortActivityTimer(inactivityMs);
            var maximum = new Timer(maximumMs);
            // Nulls fill the dependencies that a password-only log-in does not use.
            var authentication = new AuthenticationComponent(storage, null, new SelfAssertedAuthenticationProvider(storage, passwords), null);
            var manager = new TimedSessionManager(inactivity, maximum, session, authentication, new TestLogger());

            Assert.True(manager.LoginUsingPasswordAsync("Secret#123").Result.Authenticated);
            Assert.Equal(AuthenticationState.AuthenticatedPasswordOnly, session.AuthenticatedContext.AuthenticatedState);

            // The UserLoggedOut event sets this handle, and the test waits up to 10 s for it.
            Assert.True(loggedOut.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(expected, ((ExpiredContext)session.AuthenticatedContext).ExpiryReason);
            // After the logout, both timers must be stopped, not just the one that fired.
            Assert.False(inactivity.Enabled || maximum.Enabled);
        }
    }
}
