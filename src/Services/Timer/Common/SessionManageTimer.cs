/*
 * Session-length timer that passes every ITimer call to a SafeTimer with a 43200000 ms (twelve
 * hour) limit and the default 1000 ms polling interval. Expiry is therefore detected up to about
 * one second after the limit.
 */
using System;
using System.Timers;
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Services.Timer.Common
{
    public class SessionManageTimer : ITimer
    {
        private readonly ITimer _timer;

        public bool Enabled { get { return _timer.Enabled; } }

        /// <summary>
        /// Start counts twelve hours from the moment it is called, and each Reset restarts that
        /// count from the current time.
        /// </summary>
        public SessionManageTimer() : this(43200000)
        {
        }

        private SessionManageTimer(long numberOfMilliseconds)
        {
            _timer = new SafeTimer(numberOfMilliseconds: numberOfMilliseconds);
        }

        private SessionManageTimer(long numberOfMilliseconds, long intervalMilliseconds)
        {
            _timer = new SafeTimer(numberOfMilliseconds: numberOfMilliseconds, intervalMilliseconds: intervalMilliseconds);
        }

        public void Reset()
        {
            _timer.Reset();
        }

        public void Start(Action onExpire)
        {
            _timer.Start(onExpire);
        }

        public void Expire()
        {
            _timer.Expire();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        public void Pause()
        {
            _timer.Pause();
        }

        public void Resume()
        {
            _timer.Resume();
        }
    }
}
