/*
 * Tests PriotisedQueue: authentication-required events are handled before other events, the others
 * in arrival order, and the queue passes on the next event only after the handler calls the
 * completion it was given. HoldingHandler records each event id and keeps the completion, and the
 * test completes the events one at a time. LogIn and Renewal build the two kinds of event with set
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Event;
using Xunit;

namespace pribeRel.Tests
{
    public class PriotisedQueueTests
    {
        private static InboundEventModel LogIn(ulong id) => new AuthenticationRequiredEventModel(id, "correlation", EventStatus.Raised,
            DateTime.UtcNow, null, DateTime.UtcNow.AddMinutes(5), new EventAdditionalDataModel("AB12", false),
            InboundEventType.AuthenticationRequired, new ResourceLink[0]);

        private static InboundEventModel Renewal(ulong id) => new InboundEventModel(id, "correlation", EventStatus.Raised,
            DateTime.UtcNow, null, DateTime.UtcNow.AddMinutes(5), null, InboundEventType.CredentialRenewalRequired, new ResourceLink[0]);

        [Fact]
        public void LogInRequestsAreHandledFirst_OthersInArrivalOrder_EachAfterThePreviousCompletes()
        {
            var handler = new HoldingHandler();
            using var queue = new PriotisedQueue(new TestLogger());
            // Three events are queued before StartQueue, so the first choice is made among all
            // three.
            queue.AddEvent(new QueuedEvent(handler, Renewal(1), null));
            queue.AddEvent(new QueuedEvent(handler, LogIn(2), null));
            queue.AddEvent(new QueuedEvent(handler, Renewal(3), null));
            queue.StartQueue();

            handler.WaitFor(1);
            queue.AddEvent(new QueuedEvent(handler, Renewal(4), null)); // arrive while the first is handled
            queue.AddEvent(new QueuedEvent(handler, LogIn(5), null));
            // Trace: 2 is the only log-in before start; 5 arrives while 2 is held and is the next
            // log-in; after that the renewals run in arrival order 1, 3, 4.
            for (var handled = 1; handled < 5; handled++)
            {
                // The pause gives the queue time to pass on another event; the count must not have
                // grown before Complete.
                Thread.Sleep(50);
                Assert.Equal(handled, handler.Handled.Count); // the next waits for the completion
                handler.Complete();
                handler.WaitFor(handled + 1);
            }
            handler.Complete();

            Assert.Equal(new ulong[] { 2, 5, 1, 3, 4 }, handler.Handled);
        }

        /// <summary>Records the events it is given and holds each until the test completes it.</summary>
        private class HoldingHandler : IEventHandler
        {
            private Action _completion;

            public List<ulong> Handled { get; } = new List<ulong>();

            /// <summary>
            /// Throws, so the test fails if the queue uses the overload without a completion.
            /// </summary>
            public void HandleEvent(IStep currentStep, InboundEventModel inboundEventModel) => throw new NotSupportedException();

            public void HandleEvent(IStep currentStep, InboundEventModel inboundEventModel, Action completionHandler)
            {
                lock (Handled)
                {
                    Handled.Add(inboundEventModel.EventId);
                    _completion = completionHandler;
                    Monitor.PulseAll(Handled);
                }
            }

            public void Complete()
            {
                // Monitor locks are re-entrant, so the lock does not block the completion even if
                // the queue hands over the next event to HandleEvent on this thread.
                lock (Handled)
                    _completion();
            }

            public void WaitFor(int count)
            {
                lock (Handled)
                    while (Handled.Count < count)
                        Assert.True(Monitor.Wait(Handled, 5000), $"event {count} was never handled");
            }
        }
    }
}
