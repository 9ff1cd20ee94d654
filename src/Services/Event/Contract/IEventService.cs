/*
 * Defines the event contract: a subscriber registers an action for a key and payload type, and
 * publishing under that key runs the matching actions.
 */
using System;

namespace pribeRel.Services.Event.Contract
{
    /// <summary>
    /// Publishes events under a key to the subscribers of that key
    /// </summary>
    public interface IEventService
    {
        void Subscribe<T>(object subscriber, EventKey key, Action<T> action, bool keepSubscriberReferenceAlive = false);

        void UnSubscribe<T>(object subscriber, EventKey key);

        /// <summary>
        /// When payload is omitted it is default(T), which is null for reference types.
        /// </summary>
        void Publish<T>(EventKey key, T payload = default);
    }

    public enum EventKey
    {
        AccessTokenRefreshFailed,
        AppEnterBackground,
        AppEnterForeground,
        ConnectivityStateChange,
        NoInternetConnection,
        SystemAuthenticated,
        TransitionCompleted,
        TransitionRequested,
        UserLoggedOut
    }
}
