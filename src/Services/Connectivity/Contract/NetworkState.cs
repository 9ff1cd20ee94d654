/*
 * Network status is modelled as two lazily created singletons, so each state has exactly one
 * shared instance.
 */
using System;
namespace pribeRel.Services.Connectivity.Contract
{
    public abstract class NetworkState
    {
        /// <summary>
        /// These shortcuts let callers write NetworkState.NoInternet or NetworkState.Internet
        /// without naming the subclasses.
        /// </summary>
        public static NetworkState NoInternet { get { return NoInternetState.Instance; } }
        public static NetworkState Internet { get { return InternetState.Instance; } }
    }

    public class NoInternetState:NetworkState
    {
        /// <summary>
        /// The private constructor leaves Instance as the only way to obtain this state.
        /// </summary>
        NoInternetState() { }
        private static Lazy<NoInternetState> instance = new Lazy<NoInternetState>(() => new NoInternetState());
        public static NoInternetState Instance { get { return instance.Value; } }
    }

    public class InternetState : NetworkState
    {
        InternetState() { }
        private static Lazy<InternetState> instance = new Lazy<InternetState>(() => new InternetState());
        public static InternetState Instance { get { return instance.Value; } }
    }
}
