/*
 * Adapts Xamarin.Essentials connectivity to IConnectionMonitor, mapping NetworkAccess.Internet to
 * Internet and every other access level to NoInternet, both for the current state and for change
 * events.
 */
using pribeRel.Services.Connectivity.Contract;
using Xamarin.Essentials;

namespace Services.Connectivity.Common
{
    public class XamarinConnectionMonitor : IConnectionMonitor
    {
        public XamarinConnectionMonitor()
        {
            // The constructor subscribes to the static event, and this class never unsubscribes
            // it.
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        public event HandleNetworkChange NetworkChanged;

        public NetworkState CurrentState =>
            Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet ? NetworkState.Internet : NetworkState.NoInternet;

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var networkState = e.NetworkAccess == NetworkAccess.Internet ? NetworkState.Internet : NetworkState.NoInternet;
            NetworkChanged?.Invoke(networkState);
        }
    }
}
