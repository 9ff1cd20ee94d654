/*
 * Keeps one list of subscriptions guarded by a single lock. Subscribing adds an entry and
 * unsubscribing removes entries by subscriber, key and type. Publishing copies the matching
 * entries under the lock and runs them after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Services.Event.Contract;

namespace pribeRel.Services.Event.MVVMLight
{
    /// <summary>
    /// Keeps the subscribers of each event key until they unsubscribe, and hands each published payload to those
    /// subscribed for its type, on the publisher's thread
    /// </summary>
    public class MvvmEventService : IEventService
    {
        private readonly object _lock = new object();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public void Subscribe<T>(object subscriber, EventKey key, Action<T> action, bool keepSubscriberReferenceAlive = false)
        {
            // Duplicates are allowed: subscribing twice adds two entries, so the action runs twice
            // per publish. The action is wrapped to cast the object payload back to T.
            lock (_lock)
                _subscriptions.Add(new Subscription(subscriber, key, typeof(T), payload => action((T)payload)));
        }

        public void UnSubscribe<T>(object subscriber, EventKey key)
        {
            // Removes every entry matching all three, so duplicates go together. The type must
            // equal T exactly.
            lock (_lock)
                _subscriptions.RemoveAll(it => it.Subscriber == subscriber && it.Key == key && it.PayloadType == typeof(T));
        }

        public void Publish<T>(EventKey key, T payload = default)
        {
            List<Subscription> receivers;
            // A null payload reaches only reference-type subscriptions, because Nullable types
            // count as value types. A non-null one reaches any compatible type, so a
            // Subscribe<object> receives every payload under its key.
            lock (_lock)
                receivers = _subscriptions
                    .Where(it => it.Key == key && (payload == null ? !it.PayloadType.IsValueType : it.PayloadType.IsInstanceOfType(payload)))
                    .ToList();

            // Actions run outside the lock, so an action can subscribe or unsubscribe without
            // deadlocking. Such changes take effect from the next publish.
            foreach (var receiver in receivers)
                receiver.Action(payload);
        }

        private class Subscription
        {
            public Subscription(object subscriber, EventKey key, Type payloadType, Action<object> action)
            {
                Subscriber = subscriber;
                Key = key;
                PayloadType = payloadType;
                Action = action;
            }

            public object Subscriber { get; }

            public EventKey Key { get; }

            public Type PayloadType { get; }

            public Action<object> Action { get; }
        }
    }
}
