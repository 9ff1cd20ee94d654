/*
 * Tracks device idleness with a Timer set to 900000 ms (fifteen minutes) and polled every 100 ms.
 * It turns device events into timer actions: user interaction restarts the countdown, and a device
 * lock expires it at once. The other members pass straight through to the same inner timer.
 */
using System;
using System.Timers;
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Services.Timer.Common
{
    public class DeviceActivityTimer : IDeviceActivityTimer
    {
        private readonly ITimer _timer;

        public bool Enabled { get { return _timer.Enabled; } }

        public DeviceActivityTimer() : this(900000, 100)
        {           
        }

        private DeviceActivityTimer(long numberOfMilliseconds, long intervalMilliseconds)
        {
            _timer = new Timer(numberOfMilliseconds: numberOfMilliseconds, intervalMilliseconds: intervalMilliseconds);
        }

        public void OnUserInteraction()
        {
            // Only moves the countdown's starting point to now; if Start has not been called,
            // nothing begins running.
            _timer.Reset();
        }

        public void OnDeviceLocked()
        {
            // Runs the callback given to Start immediately and stops the timer instead of waiting
            // out the remaining idle time.
            _timer.Expire();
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
