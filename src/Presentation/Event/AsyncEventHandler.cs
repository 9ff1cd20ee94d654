/*
 * Runs an event handler's asynchronous action on a thread-pool task, then deletes the event if it
 * has not yet expired, and logs any cancellation or fault before calling the caller's completion
 * callback. Subclasses supply ActionEventAsync and DeleteEvent. The worker first blocks on the
 * action's task and then on the TaskCompletionSource it handed to that action, so the subclass, or
 * the state it passes the source to, must complete it or the worker waits indefinitely.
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
    public abstract class AsyncEventHandler : IEventHandler
    {
        protected readonly ILogger Logger;

        public AsyncEventHandler(ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Overload with a callback that does nothing.
        /// </summary>
        public void HandleEvent(IStep currentStep, InboundEventModel inboundEvent)
        {
            HandleEvent(currentStep, inboundEvent, () => { });
        }

        public void HandleEvent(IStep currentStep, InboundEventModel inboundEvent, Action completionHandler)
        {
            Task.Factory.StartNew(() =>
            {
                TaskCompletionSource<InboundEventModel> taskCompletion = new TaskCompletionSource<InboundEventModel>();

                ActionEventAsync(currentStep, taskCompletion, inboundEvent).Wait();

                 // Result blocks until the source is completed. If the subclass set an exception
                 // or cancelled the source, this throws and the outer task ends faulted.
                 InboundEventModel result = taskCompletion.Task.Result;

                 // The event is deleted only while ExpiryDate, converted to UTC, is still later
                 // than the server's current UTC time.
                 if (inboundEvent.ExpiryDate.ToUniversalTime() > ServerDateTime.UtcNow)
                 {
                     DeleteEvent(inboundEvent);
                 }

            }).ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    Logger.Info($"Event handler was cancelled for {inboundEvent.EventType}", nameof(HandleEvent));
                }
                else if (t.IsFaulted)
                {
                    // The log code comes from the innermost exception when it is a CodedException,
                    // and is EventHandlerException otherwise.
                    Logger.Error($"Event handler failed for {inboundEvent.EventType}", t.Exception.GetBaseException(),
                        (t.Exception.GetBaseException() as CodedException)?.Code ??
                        BusinessExceptionCode.EventHandlerException.ToString(), nameof(HandleEvent));
                }

                // This runs after success, cancellation and fault alike, so the callback is always
                // invoked.
                completionHandler();
            });
        }

        protected abstract Task ActionEventAsync(IStep loadedStep,
            TaskCompletionSource<InboundEventModel> task, InboundEventModel inboundEvent);
        protected abstract void DeleteEvent(InboundEventModel inboundEvent);

    }
}
