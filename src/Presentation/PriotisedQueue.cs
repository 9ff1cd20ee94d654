/*
 * Runs queued server events one at a time on a background loop, letting a handler finish
 * asynchronously before the next one starts. Two ManualResetEvents gate the loop: one says the
 * list holds events, the other says no handler is in progress. A handler reopens the second by
 * calling the CompleteEvent callback it receives. Each pass prefers
 * AuthenticationRequiredEventModel events and otherwise takes events in arrival order. StartQueue
 * must be called before anything is processed; AddEvent only stores an event and signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Event;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation
{
    public class QueuedEvent
    {
        public IEventHandler EventHandler { get; }
        public InboundEventModel EventToHandle { get; }
        public IStep CurrentStep { get; }

        public QueuedEvent(IEventHandler eventHandler, InboundEventModel eventToHandle, IStep currentStep)
        {
            EventHandler = eventHandler;
            EventToHandle = eventToHandle;
            CurrentStep = currentStep;
        }
    }

    public class PriotisedQueue : IDisposable
    {
        private IList<QueuedEvent> _queuedEvents;
        private ManualResetEvent _eventAvailable;
        /// <summary>
        /// Set means no handler is in progress; it is reset while a handler runs and set again by
        /// CompleteEvent or after a throw.
        /// </summary>
        private ManualResetEvent _eventProcessorAvailable;
        private readonly ILogger _logger;
        private readonly object _processLock = new object();
        private Task _eventQueueProcessor;

        public PriotisedQueue(ILogger logger)
        {
            _queuedEvents = new List<QueuedEvent>();
            _eventAvailable = new ManualResetEvent(false);
            _eventProcessorAvailable = new ManualResetEvent(false);
            _logger = logger;
            _tokenSource = new CancellationTokenSource();
        }

        public void StartQueue()
        {
            // Must be set before the loop starts, or its second WaitOne would block forever.
            _eventProcessorAvailable.Set(); // start it open.
            _eventQueueProcessor = Task.Factory.StartNew(() =>
            {
                while (!_tokenSource.Token.IsCancellationRequested)
                {
                    _eventAvailable.WaitOne(); // signal that we have work to do.
                    _eventProcessorAvailable.WaitOne(); // wait until the pipeline is open.

                    lock (_processLock)
                    {
                        // LINQ ordering is stable, so [A, AuthB, C] becomes [AuthB, A, C], and
                        // ties keep arrival order.
                        var queuedEvents =
                        _queuedEvents.OrderByDescending(queuedEvent =>
                            queuedEvent.EventToHandle is AuthenticationRequiredEventModel ? 1 : 0).ToList();

                        if (queuedEvents.Any())
                        {
                            var queuedEvent = queuedEvents.First();

                            _logger.Info($"Handling {queuedEvent.EventHandler.GetType()} with event ID {queuedEvent.EventToHandle.EventId}", "StartQueue");

                            // Reset before the handler is invoked, so a handler that calls
                            // CompleteEvent synchronously leaves the gate open instead of having
                            // its Set undone.
                            _eventProcessorAvailable.Reset(); // close the pipeline for our event.
                            try
                            {
                                // Invoked under _processLock, so AddEvent waits until this call
                                // returns, but not until the handler calls back.
                                queuedEvent.EventHandler.HandleEvent(queuedEvent.CurrentStep, queuedEvent.EventToHandle, CompleteEvent);
                            }
                            catch (Exception ex)
                            {
                                _logger.Info($"Handling {queuedEvent.EventHandler.GetType()} with event ID {queuedEvent.EventToHandle.EventId} failed: {ex}", "StartQueue");
                                _eventProcessorAvailable.Set(); // reopen the pipeline, the handler will not complete.
                            }

                            // Removed whether the handler started or threw, so a failed event is
                            // not retried.
                            _queuedEvents.Remove(queuedEvent);
                        }
                        else
                        {
                            _eventAvailable.Reset(); // if we were able to handle an event without blocking, we don't have any more to process.
                        }
                    }
                }
            }, _tokenSource.Token);
        }

        private void CompleteEvent()
        {
            // If a handler never calls this, the loop stays blocked waiting on this gate, and no
            // later event runs.
            _eventProcessorAvailable.Set(); // open the pipeline and start the next event processing.
        }


        public void AddEvent(QueuedEvent queuedEvent)
        {
            lock (_processLock)
            {
                _logger.Info($"Adding {queuedEvent.EventHandler.GetType()} with event ID {queuedEvent.EventToHandle.EventId}", "AddEvent");

                _queuedEvents.Add(queuedEvent);
                // Wakes the loop. A second Set while the event is already signalled has no further
                // effect.
                _eventAvailable.Set();
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        private CancellationTokenSource _tokenSource;

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                _tokenSource.Cancel();

                // Wakes the loop so it sees the cancellation and exits.
                _eventAvailable.Set(); // ensure we don't sit waiting for events, or the thread may never exit.

                _tokenSource.Dispose();
            }



            disposed = true;
        }
    }
}
