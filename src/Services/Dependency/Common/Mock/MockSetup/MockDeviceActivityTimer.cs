/*
 * Wraps a Timer and forwards every timer and device-activity call to it, logging when the expiry
 * is overridden and when Expire is called. The public constructor chains to the private one, which
 * creates the wrapped Timer, and then sets the logger. OverrideSessionTimer stops the current
 * Timer and replaces it with a new one. The onExpire callback from an earlier Start call is not
 * passed to the new Timer, so Start must be called again for the new expiry to have a callback.
 */
namespace Services.Dependency.Common.Mock.MockSetup
{
    using System;
    using pribeRel.Services.Timer.Common;
    using pribeRel.Services.Timer.Contract;
    using pribeRel.Services.Log.Contract;

    public class MockDeviceActivityTimer : IDeviceActivityTimer, ITimer
    {
        private ITimer _timer;
        private readonly ILogger _logger;

        public bool Enabled => _timer.Enabled;

        /// <summary>
        /// 900000 ms is 900 seconds, or 15 minutes; the timer uses a 100 ms interval.
        /// </summary>
        public MockDeviceActivityTimer(ILogger logger) : this(900000, 100)
        {
            _logger = logger;
        }

        private MockDeviceActivityTimer(long numberOfMilliseconds, long intervalMilliseconds)
        {
            _timer = new Timer(numberOfMilliseconds, intervalMilliseconds);
        }

        public void OverrideSessionTimer(long numberOfMilliseconds)
        {
            // Integer division truncates the value for the log, so 90500 ms is logged as 90
            // seconds.
            _logger.Info($"Overriding session timer expiry to {numberOfMilliseconds / 1000} seconds");
            _timer?.Stop();
            _timer = new Timer(numberOfMilliseconds, 100);
        }

        public void Expire()
        {
            _logger.Info("Mock timer session expired");
            _timer.Expire();
        }

        public void OnDeviceLocked()
        {
            // Locking the device ends the session at once, the same as Expire but without the log
            // line.
            _timer.Expire();
        }

        public void OnUserInteraction()
        {
            _timer.Reset();
        }

        public void Pause()
        {
            _timer.Pause();
        }

        public void Reset()
        {
            _timer.Reset();
        }

        public void Resume()
        {
            _timer.Resume();
        }

        public void Start(Action onExpire)
        {
            _timer.Start(onExpire);
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
