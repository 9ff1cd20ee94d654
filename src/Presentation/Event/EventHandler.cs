/*
 * Synchronous counterpart of the asynchronous handler base. It runs ActionEvent on a thread-pool
 * task and deletes the event only when the action returns true and the event has not yet expired.
 * EventHandler<T> lets subclasses work with a concrete event type by downcasting inside overrides
 * of the untyped members. Faults and cancellations are logged in a continuation, which then calls
 * the completion callback.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Event;
using pribeRel.Services.Date;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation.Event
{
    public abstract class EventHandler<T> : EventHandler where T : InboundEventModel
    {
        protected EventHandler(ILogger logger) : base(logger)
        {
        }

        protected abstract bool ActionEvent(T inboundEvent);
        protected abstract void DeleteEvent(T inboundEvent);

        /// <summary>
        /// The cast throws InvalidCastException when the event is not a T. That faults the handling
        /// task, and the fault is logged in HandleEvent.
        /// </summary>
        protected override bool ActionEvent(InboundEventModel inboundEvent) => ActionEvent((T)inboundEvent);
        protected override void DeleteEvent(InboundEventModel inboundEvent) => DeleteEvent((T)inboundEvent);
    }

    public abstract class EventHandler : IEventHandler
    {
        protected readonly ILogger Logger;

        protected EventHandler(ILogger logger)
        {
            Logger = logger;
        }

        public void HandleEvent(IStep currentStep, InboundEventModel inboundEvent)
        {
            HandleEvent(currentStep, inboundEvent, () => { });
        }

        public void HandleEvent(IStep currentStep, InboundEventModel inboundEvent, Action completionHandler)
        {
            Task.Factory.StartNew(() =>
            {
                // A false result keeps the event regardless of its expiry.
                if (ActionEvent(inboundEvent))
                {
                    // Times are compared in UTC, and deletion happens only while ExpiryDate is
                    // still in the future.
                    if (inboundEvent.ExpiryDate.ToUniversalTime() > ServerDateTime.UtcNow)
                    {
                        DeleteEvent(inboundEvent);
                    }
                }
            }).ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    Logger.Info($"Event handler was cancelled for {inboundEvent.EventType}", false, nameof(HandleEvent));
                }
                else if (t.IsFaulted)
                {
                    // The first entry carries the innermost exception's own message and its
                    // CodedException code, falling back to EventHandlerFailed. The second entry
                    // records which event type failed.
                    Logger.Error(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(),
                        (t.Exception.GetBaseException() as CodedException)?.Code ??
                        BusinessExceptionCode.EventHandlerFailed.ToString(), false, nameof(HandleEvent));

                    Logger.Error($"Event handler failed for {inboundEvent.EventType}", t.Exception.GetBaseException(),
                        BusinessExceptionCode.EventHandlerFailed.ToString(), false, nameof(HandleEvent));
                }

                completionHandler();
            });
        }

        protected abstract bool ActionEvent(InboundEventModel inboundEvent);
        protected abstract void DeleteEvent(InboundEventModel inboundEvent);

    }
}
