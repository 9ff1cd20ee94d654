/*
 * Drives NavigationMediator with fake collaborators and checks its gate: while one transition
 * runs, further navigations and screen actions are dropped, and the gate opens again when the
 * platform reports completion or when the action throws. System transitions arrive as published
 * events; they are queued, wait for the running transition, run best-ranked first, and stay queued
 * until their precondition on the session holds. FakePlatform records each transition the mediator
 * asks for and keeps its completion callback; the test then calls Finish to end the current
 * transition and WaitFor to block until the mediator has asked for the next one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Session;
using pribeRel.Presentation;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.Connection;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Date;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Event.MVVMLight;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>Queued transitions are stamped with server time, hence the collection.</summary>
    [Collection("server time")]
    public class NavigationMediatorTests : IDisposable
    {
        private readonly MvvmEventService _events = new MvvmEventService();
        private readonly FakePlatform _platform = new FakePlatform();
        private readonly FakeNetwork _network = new FakeNetwork();
        private readonly Session _session;
        private readonly NavigationMediator _mediator;

        public NavigationMediatorTests()
        {
            // Server time must be synchronised before the mediator stamps any queued transition.
            ServerDateTime.Synchronise(DateTime.UtcNow);
            _session = new Session(_events);
            // The mediator gets the same event service and session the tests publish to and
            // change, so published events and session states reach it.
            _mediator = new NavigationMediator(_events, _session, _platform, _network, new FakeConnectivity());
        }

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test gets a
        /// fresh mediator.
        /// </summary>
        public void Dispose() => _mediator.Dispose();

        /// <summary>
        /// Null from and to steps suffice here: the tests only compare intents by reference.
        /// </summary>
        private static TransitionIntent Intent() => new TransitionIntent(null, null, Command.Continue);

        /// <summary>
        /// Wraps the intent in an already completed task, so the mediator passes it straight on to
        /// the platform.
        /// </summary>
        private void Navigate(TransitionIntent intent) => _mediator.TryNavigationAction(() => Task.FromResult(intent));

        /// <summary>
        /// Only the authentication state matters to these tests; the other context values are left
        /// null.
        /// </summary>
        private void SetSession(AuthenticationState state) => _session.AuthenticatedContext = new AuthenticationContext(state, null, null, "session");

        [Fact]
        public void WhileANavigationRuns_OtherNavigationsAndScreenActionsAreDropped()
        {
            var first = Intent();
            Navigate(first);

            var ran = false;
            _mediator.TryNavigationAction(() => { ran = true; return Task.FromResult(Intent()); });
            // Both actions are tried while the first transition has not been finished, so neither
            // delegate may run.
            _mediator.TryScreenAction(() => ran = true);

            Assert.False(ran);
            Assert.Equal(new[] { first }, _platform.Transitions);
            Assert.False(_mediator.CanNavigate.Value);
        }

        [Fact]
        public void WhenThePlatformReportsTheTransitionDone_ItIsPublishedAndTheGateOpens()
        {
            TransitionIntent completed = null;
            _events.Subscribe<TransitionIntent>(this, EventKey.TransitionCompleted, intent => completed = intent);
            var first = Intent();
            Navigate(first);

            // Finish calls the completion callback the mediator gave the platform, which is what
            // ends the running transition.
            _platform.Finish();

            Assert.Same(first, completed);
            Assert.True(_mediator.CanNavigate.Value);
            var ran = false;
            // The gate is still open afterwards, which the next assert checks.
            _mediator.TryScreenAction(() => ran = true); // a screen action needs no platform transition
            Assert.True(ran);
            Assert.True(_mediator.CanNavigate.Value);
            var second = Intent();
            Navigate(second);
            Assert.Equal(new[] { first, second }, _platform.Transitions);
        }

        [Fact]
        public void AFailingNavigationAction_OpensTheGateAgain()
        {
            // The exception from the action reaches the caller; the gate must still be open
            // afterwards.
            Assert.ThrowsAny<Exception>(() => _mediator.TryNavigationAction(() => throw new InvalidOperationException()));

            Assert.True(_mediator.CanNavigate.Value);
            Navigate(Intent());
            Assert.Single(_platform.Transitions);
        }

        [Theory]
        [InlineData(EventKey.TransitionRequested, AuthenticationState.SessionAvailable)]
        [InlineData(EventKey.AccessTokenRefreshFailed, AuthenticationState.TokenExpired)]
        public void QueuedSystemTransitions_WaitForTheRunningOne_ThenGoHighestPriorityFirst(EventKey key, AuthenticationState state)
        {
            // The state is the one each queued event's precondition needs, so that only the
            // ranking decides the order.
            SetSession(state);
            _network.CurrentState = NetworkState.NoInternet;
            var user = Intent();
            var system = Intent();
            Navigate(user);

            _events.Publish(EventKey.NoInternetConnection, NetworkState.NoInternet);
            _events.Publish(key, system);
            // Gives asynchronous dispatch time to act; the single recorded transition shows
            // nothing was passed on while the user transition ran.
            Thread.Sleep(100);
            Assert.Single(_platform.Transitions);

            _platform.Finish();
            Assert.Same(system, _platform.WaitFor(2)); // although the lost connection was queued first
            _platform.Finish();
            // The lost connection comes third and leads to the connection step.
            Assert.IsType<ConnectionActionableStep>(_platform.WaitFor(3).ToStep);
        }

        [Fact]
        public void AQueuedTransition_IsKeptUntilItsPreconditionHolds()
        {
            // TokenExpired does not satisfy the precondition of TransitionRequested, so that
            // transition must wait.
            SetSession(AuthenticationState.TokenExpired);
            _network.CurrentState = NetworkState.NoInternet;
            var requested = Intent();
            var later = Intent();

            _events.Publish(EventKey.TransitionRequested, requested); // needs an available session
            _events.Publish(EventKey.NoInternetConnection, NetworkState.NoInternet);

            // The first recorded transition comes from the lost-connection event, since the
            // requested transition still waits on its precondition.
            Assert.IsType<ConnectionActionableStep>(_platform.WaitFor(1).ToStep); // taken although it ranks lower
            _platform.Finish();
            SetSession(AuthenticationState.SessionAvailable);
            // The new request gives the mediator a point to look at the queue again: the older
            // request runs first, then this one.
            _events.Publish(EventKey.TransitionRequested, later);

            Assert.Same(requested, _platform.WaitFor(2));
            _platform.Finish();
            Assert.Same(later, _platform.WaitFor(3));
        }

        /// <summary>Records the transitions asked of the platform; the test says when the current one is done.</summary>
        private class FakePlatform : INavigationOrchestrator
        {
            private readonly List<TransitionIntent> _transitions = new List<TransitionIntent>();
            /// <summary>
            /// Holds only the latest callback, since the mediator runs one transition at a time.
            /// </summary>
            private Action<TransitionIntent, Exception> _onCompletion;

            public ObservableProperty<bool> AppInBackground { get; } = new ObservableProperty<bool>(false);

            public TransitionIntent[] Transitions
            {
                get { lock (_transitions) return _transitions.ToArray(); }
            }

            public void NavigateTo(TransitionIntent transition, Action<TransitionIntent, Exception> onCompletion)
            {
                lock (_transitions)
                {
                    _transitions.Add(transition);
                    _onCompletion = onCompletion;
                    // Wakes any WaitFor blocked on the list.
                    Monitor.PulseAll(_transitions);
                }
            }

            public void Finish()
            {
                TransitionIntent current;
                Action<TransitionIntent, Exception> onCompletion;
                lock (_transitions)
                    (current, onCompletion) = (_transitions[_transitions.Count - 1], _onCompletion);
                onCompletion(current, null);
            }

            public TransitionIntent WaitFor(int count)
            {
                lock (_transitions)
                {
                    // Each wait allows up to 5 seconds; a timeout fails the test instead of
                    // hanging it.
                    while (_transitions.Count < count)
                        Assert.True(Monitor.Wait(_transitions, 5000), $"transition {count} never came");
                    // The exact count is asserted, so a transition that came early also fails the
                    // test.
                    Assert.Equal(count, _transitions.Count);
                    return _transitions[count - 1];
                }
            }
        }

        private class FakeNetwork : IConnectionMonitor
        {
            public NetworkState CurrentState { get; set; } = NetworkState.Internet;

            /// <summary>
            /// The accessors drop handlers, so this event is never raised; the tests report lost
            /// connectivity by publishing NoInternetConnection.
            /// </summary>
            public event HandleNetworkChange NetworkChanged { add { } remove { } }
        }

        private class FakeConnectivity : IConnectivity
        {
            public void RegisterMonitor() { }
            public void UnregisterMonitor() { }
            public void OnDismissAlert() { }
        }
    }
}
