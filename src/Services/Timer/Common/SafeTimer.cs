/*
 * Runs a callback once a set number of milliseconds passes without a call to Reset. It polls on a
 * repeating System.Timers.Timer and compares the current tick count with the last reset time.
 * Start stores the callback and stamps the time, each Elapsed tick checks the gap, and Pause,
 * Resume and Stop only switch the underlying timer on or off. In this class Expire runs the
 * callback before Stop clears it.
 */
using pribeRel.Services.Timer.Contract;
using System;
using System.Runtime.CompilerServices;

namespace pribeRel.Services.Timer.Common
{
    public class SafeTimer : ITimer
    {
        private readonly System.Timers.Timer _timer;
        private readonly long _numberOfMilliseconds;
        private readonly long _intervalMilliseconds;
        private Action _onExpire;
        /// <summary>
        /// Tick-count value recorded at Start or at the last Reset; expiry is measured from here.
        /// </summary>
        private long _lastAccessed;
        private bool _paused;

        public bool Enabled { get { return _timer != null && _timer.Enabled; } }

        public SafeTimer(
            long numberOfMilliseconds,
            long intervalMilliseconds = 1000)
        {
            _numberOfMilliseconds = numberOfMilliseconds;
            _intervalMilliseconds = intervalMilliseconds;

            _timer = new System.Timers.Timer
            {
                Interval = _intervalMilliseconds,
                AutoReset = true,
                Enabled = false
            };

            _timer.Elapsed += OnTimerElapsed;
        }

        public void Pause()
        {
            // Only a running timer can be paused, and _lastAccessed is not frozen, so time spent
            // paused still counts toward expiry once the timer resumes.
            if (_timer.Enabled)
            {
                _timer.Enabled = false;
                _paused = true;
            }
        }

        public void Resume()
        {
            if (_paused)
            {
                _timer.Enabled = true;
                _paused = false;
            }
        }

        public void Expire()
        {
            _onExpire?.Invoke();
            Stop();
        }

        public void Reset()
        {
            _lastAccessed = GetCurrentTimeInMillseconds();
        }

        public void Start(Action onExpire)
        {
            // stops the already running timer
            Stop();

            // The previous timer has already been stopped by the time a null callback throws.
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
            // Example: with a 5000 ms limit, a 1000 ms interval and a stamp of 10000, the tick at
            // 15000 gives a gap of 5000, which is not below the limit, so the timer expires.
            if (GetCurrentTimeInMillseconds() - _lastAccessed >= _numberOfMilliseconds)
            {
                // the Expire() method calls Stop() after calling the _onExpire() action
                _timer.Stop();
                Expire();
            }
        }

        public long GetCurrentTimeInMillseconds()
        {
            // Masking with int.MaxValue clears the sign bit, so the returned value is never
            // negative.
            return Environment.TickCount & int.MaxValue;
        }
    }
}
