/*
 * Checks MvvmEventService delivery: a publish reaches only handlers registered for its event key
 * and payload type, and unsubscribing removes one subscriber's handler for a key while the others
 * still receive.
 */
using System.Collections.Generic;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Event.MVVMLight;
using Xunit;

namespace pribeRel.Tests
{
    public class EventServiceTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with a fresh service
        /// and an empty list.
        /// </summary>
        private readonly MvvmEventService _events = new MvvmEventService();
        private readonly List<string> _received = new List<string>();

        [Fact]
        public void Publish_ReachesOnlyTheSubscribersOfItsKeyAndPayloadType()
        {
            _events.Subscribe<string>(this, EventKey.AppEnterBackground, payload => _received.Add("background " + payload));
            _events.Subscribe<string>(this, EventKey.AppEnterForeground, payload => _received.Add("foreground " + payload));
            // This handler has the same key but an int payload, so a string publish must not reach
            // it.
            _events.Subscribe<int>(this, EventKey.AppEnterBackground, payload => _received.Add("background number " + payload));

            _events.Publish(EventKey.AppEnterBackground, "paused");

            Assert.Equal(new[] { "background paused" }, _received);
        }

        [Fact]
        public void UnSubscribe_StopsDeliveryToThatSubscriberOnly()
        {
            object first = new object(), second = new object();
            _events.Subscribe<string>(first, EventKey.UserLoggedOut, _ => _received.Add("first"));
            _events.Subscribe<string>(second, EventKey.UserLoggedOut, _ => _received.Add("second"));

            _events.UnSubscribe<string>(first, EventKey.UserLoggedOut);
            _events.Publish(EventKey.UserLoggedOut, "bye");

            Assert.Equal(new[] { "second" }, _received);
        }
    }
}
