/*
 * A monitor exposes the current NetworkState and raises NetworkChanged, passing the new state, to
 * its subscribers.
 */
namespace pribeRel.Services.Connectivity.Contract
{
	public delegate void HandleNetworkChange(NetworkState networkState);

	public interface IConnectionMonitor
    {
		NetworkState CurrentState { get; }
		event HandleNetworkChange NetworkChanged;
	}

    public interface IConnectivity
    {
		void RegisterMonitor();
		void UnregisterMonitor();
		void OnDismissAlert();

	}
}
