/*
 * Enforces a two-minute limit by passing every call to a Timer with a 120000 ms limit that polls
 * every 100 ms. Start arms it with a callback, Reset moves the deadline to two minutes from now,
 * and the other members act on the same inner timer.
 */
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Services.Timer.Common
{
    public class ConnectivityTimer : IConnectivityTimer
    {
        private ITimer _timer;
        private const int TwoMinutesInMilliseconds = 120000;

        public ConnectivityTimer() : this(
            numberOfMilliseconds: TwoMinutesInMilliseconds)
        {

        }

        private ConnectivityTimer(
            long numberOfMilliseconds)
        {
            // The 100 ms interval means expiry is noticed at most about one tick after the 120000
            // ms mark.
            _timer = new Timer(
                numberOfMilliseconds: numberOfMilliseconds,
                intervalMilliseconds: 100);
        }

        public bool Enabled { get { return _timer.Enabled; } }

        public void Expire()
        {
            _timer.Expire();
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

        public void Start(System.Action onExpire)
        {
            _timer.Start(onExpire);
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
