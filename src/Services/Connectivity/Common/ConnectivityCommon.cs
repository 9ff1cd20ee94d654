/*
 * Decides when to publish a no-internet alert event. Every network change from the monitor is
 * republished as a state change, but the alert goes out only while the app is in the foreground
 * and no dismissal countdown is running. Dismissing the alert starts the timer, and when its
 * callback runs the alert is raised again if the connection changed meanwhile and is still down.
 * Nothing is heard until RegisterMonitor is called.
 */
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Services.Connectivity.Common
{
    public class ConnectivityCommon : IConnectivity
    {
        private readonly IEventService _eventService;
        private readonly IConnectivityTimer _timer;
        private readonly IConnectionMonitor _connectionMonitor;

        private bool _connectionStateHasChanged;
        /// <summary>
        /// Starts true so a drop is reported before any alert has been dismissed.
        /// </summary>
        private bool _countdownComplete = true;
        private bool _isInForeground = true;

        public ConnectivityCommon(
            IEventService eventService, 
            IConnectivityTimer connectivityTimer, 
            IConnectionMonitor connectionMonitor)
        {
            _timer = connectivityTimer;
            _eventService = eventService;
            _connectionMonitor = connectionMonitor;
        }

        private bool HasInternet()
        {
            return _connectionMonitor.CurrentState == NetworkState.Internet;
        }

        public void RegisterMonitor()
        {
            // Unsubscribing first means a repeated call does not attach OnConnectivityChange to
            // NetworkChanged twice.
            UnregisterMonitor();
            _eventService.Subscribe<object>(this, EventKey.AppEnterForeground, OnEnteredForeground);
            _eventService.Subscribe<object>(this, EventKey.AppEnterBackground, OnEnteredBackground);
            _connectionMonitor.NetworkChanged += OnConnectivityChange;
        }

        public void UnregisterMonitor()
        {
            _eventService.UnSubscribe<object>(this, EventKey.AppEnterForeground);
            _eventService.UnSubscribe<object>(this, EventKey.AppEnterBackground);
            _connectionMonitor.NetworkChanged -= OnConnectivityChange;
        }

        public void OnDismissAlert()
        {
            _countdownComplete = false;
            // Clearing this means the alert repeats after the countdown only if a network change
            // or foreground entry happens during it.
            _connectionStateHasChanged = false;
            _timer.Start(() =>
            {
                _countdownComplete = true;
                OnCountdownComplete();
            });
        }

        private void OnConnectivityChange(NetworkState networkState)
        {
            _connectionStateHasChanged = true;
            _eventService.Publish(EventKey.ConnectivityStateChange, networkState);
            // A drop during a countdown is only flagged above; OnCountdownComplete reports it once
            // the timer callback runs.
            if (networkState == NetworkState.NoInternet && _isInForeground && _countdownComplete)
            {
                PublishNoConnectionEvent();
            }
        }

        private void OnCountdownComplete()
        {
            // Reads the current state rather than the last event, so a connection that returned
            // during the countdown raises no alert.
            if (HasInternet() is var isAvailable && isAvailable == false && _isInForeground &&
                _connectionStateHasChanged)
            {
                PublishNoConnectionEvent();
            }
        }

        private void PublishNoConnectionEvent()
        {
            _eventService.Publish(EventKey.NoInternetConnection, NetworkState.NoInternet);
        }

        private void OnEnteredForeground(object obj)
        {
            _isInForeground = true;
            _connectionStateHasChanged = true;
            // If a countdown is running, the flag set above lets OnCountdownComplete report the
            // missing connection instead.
            if (!HasInternet() && _countdownComplete)
            {
                PublishNoConnectionEvent();
            }
        }

        private void OnEnteredBackground(object obj)
        {
            _isInForeground = false;
        }
    }
}
