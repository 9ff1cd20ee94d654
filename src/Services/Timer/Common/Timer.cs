/*
 * Runs a callback when a set number of milliseconds passes without a Reset. A repeating
 * System.Timers.Timer wakes every interval (100 ms by default) and compares the current UTC Unix
 * milliseconds with the last reset stamp. Start stores the callback and stamps the time, each
 * Elapsed tick checks the gap, and Expire stops everything before calling the callback. Elapsed is
 * raised on a thread-pool thread, so an expiry caused by a tick runs the callback there, while a
 * direct call to Expire runs it on the caller's thread.
 */
using pribeRel.Services.Timer.Contract;
using System;
using System.Runtime.CompilerServices;

namespace pribeRel.Services.Timer.Common
{
    public class Timer : ITimer
    {
        private readonly System.Timers.Timer _timer;
        private readonly long _numberOfMilliseconds;
        private readonly long _intervalMilliseconds;
        private Action _onExpire;
        private long _lastAccessed;
        private bool _paused;

        public bool Enabled { get { return _timer != null && _timer.Enabled; } }

        public Timer(
            long numberOfMilliseconds,
            long intervalMilliseconds = 100)
        {
            _numberOfMilliseconds = numberOfMilliseconds;
            _intervalMilliseconds = intervalMilliseconds;

            _timer = new System.Timers.Timer
            {
                Interval = _intervalMilliseconds,
                AutoReset = true,
                Enabled = false
            };

            _timer.Elapsed += this.OnTimerElapsed;
        }

        public void Pause()
        {
            if (_timer.Enabled)
            {
                _timer.Enabled = false;
                _paused = true;
            }
        }

        public void Resume()
        {
            // Resume does nothing unless Pause actually paused a running timer.
            if (_paused)
            {
                _timer.Enabled = true;
                _paused = false;
            }
        }

        public void Expire()
        {
            // Copying the callback before Stop clears it, and invoking it last, lets the callback
            // call Start again without a later Stop undoing the restart.
            var onExpire = _onExpire;
            Stop();

            onExpire?.Invoke();
        }

        public void Reset()
        {
            _lastAccessed = GetCurrentTimeInMillseconds();
        }

        public void Start(Action onExpire)
        {
            // stops the already running timer
            Stop();

            _onExpire = onExpire ?? throw new ArgumentNullException(nameof(onExpire));

            Start();
         }

        private void Start()
        {
            _paused = false;
            _lastAccessed = GetCurrentTimeInMillseconds();

            if (_timer.Enabled)
                return;

            _timer.Start();
        }

        public void Stop()
        {
            if (_timer.Enabled)
                _timer.Stop();

            _onExpire = null;
            _paused = false;
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {           
            // With a 120000 ms limit and a 100 ms interval, a stamp of 1000 expires on the first
            // tick at or after 121000.
            if (GetCurrentTimeInMillseconds() - _lastAccessed >= _numberOfMilliseconds)
            {
                Expire();
            }  
        }

        public long GetCurrentTimeInMillseconds()
        {
            return new System.DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();
        }
    }

    public enum TimerState
    {
        Idle,
        Running,
        Expired
    }
}
