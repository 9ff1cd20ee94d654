/*
 * Timer contracts: Start takes the action to run on expiry. Device-activity timers also hear of
 * user interaction and device locking.
 */
using System;

namespace pribeRel.Services.Timer.Contract
{
    public interface ITimer
    {
        bool Enabled { get; }

        void Start(Action onExpire);

        void Stop();

        void Pause();

        void Resume();

        void Reset();

        void Expire();
    }

    public interface IDeviceActivityTimer : ITimer
    {
        void OnUserInteraction();

        void OnDeviceLocked();
    }

    public interface IConnectivityTimer : ITimer
    {
    }
}
