/*
 * Routes inbound server events to handlers only while a step that accepts events is loaded and the
 * app is in the foreground. App foreground and background notifications from the event service,
 * and the step-loading callbacks, start or stop the listener component, and each one asks the step
 * event handler whether the step takes events. Each received event is paired with a handler from
 * the factory and with the step loaded at that moment, then placed on a prioritised queue that
 * runs it on its own background loop. Disposing stops that queue.
 */
using System;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Event;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Log.Contract;
using EventKey = pribeRel.Services.Event.Contract.EventKey;

namespace pribeRel.Presentation
{
    public class DefaultServerEventManager : IServerEventManager, IDisposable
    {
        private readonly ILogger _logger;
        private readonly IEventService _eventService;
        private readonly IEventListenerComponent _eventListenerComponent;
        private readonly IEventHandlerFactory _eventHandlerFactory;
        private readonly IStepEventHandler _stepEventHandler;

        /// <summary>
        /// Null from DidStartLoadingStep until DidFinishLoadingStep, so events arriving mid-load
        /// are dropped. With DefaultStepEventHandler, a null step fails the DashboardStep check.
        /// </summary>
        private IStep loadedStep;
        private bool appInBackground;
        private PriotisedQueue _eventQueue;

        public DefaultServerEventManager(
            IEventService eventService,
            ILogger logger,
            IEventListenerComponent eventListenerComponent,
            IEventHandlerFactory eventHandlerFactory,
            IStepEventHandler stepEventHandler)
        {
            _logger = logger;

            _eventService = eventService;
            _eventService.Subscribe<object>(this, Services.Event.Contract.EventKey.AppEnterForeground, OnEnteredForeground);
            _eventService.Subscribe<object>(this, Services.Event.Contract.EventKey.AppEnterBackground, OnEnteringBackground);

            _eventListenerComponent = eventListenerComponent;
            _eventHandlerFactory = eventHandlerFactory;
            _stepEventHandler = stepEventHandler;

            _eventQueue = new PriotisedQueue(_logger);
            // The queue is started before the listener is hooked up below, so the first received
            // event can be processed at once.
            _eventQueue.StartQueue();

            _eventListenerComponent.OnEventReceived += OnInboundEvent;
        }

        private void OnEnteringBackground(object obj)
        {
            this.appInBackground = true;
            _eventListenerComponent.StopListening();
        }

        private void OnEnteredForeground(object obj)
        {
            this.appInBackground = false;

            // The listener is restarted only if the loaded step wants events. While a step is
            // loading, loadedStep is null, so listening waits for DidFinishLoadingStep.
            if (_stepEventHandler.StepHandlesEvents(loadedStep))
            {
                _eventListenerComponent.StartListening();
            }
        }

        public void DidStartLoadingStep(IStep newStep)
        {
            // we reset this here to ensure we're not processing any events while loading a step.
            loadedStep = null;

            // Listening stops early for a step that takes no events. If the new step does take
            // events, the listener keeps running, but OnInboundEvent drops events until loading
            // finishes.
            if (!_stepEventHandler.StepHandlesEvents(newStep))
            {
                _eventListenerComponent.StopListening();
            }
        }

        public void DidFinishLoadingStep(IStep step)
        {
            loadedStep = step;

            // A step that finishes loading while the app is backgrounded does not start listening
            // here; OnEnteredForeground starts it later.
            if (!appInBackground && _stepEventHandler.StepHandlesEvents(step))
            {
                _eventListenerComponent.StartListening();
            }
        }

        private void OnInboundEvent(object sender, InboundEventModel eventModel)
        {
            // Checked again on every event because one can arrive after StopListening was
            // requested or while a step is loading.
            if (!_stepEventHandler.StepHandlesEvents(loadedStep))
            {
                _logger.Warning($@"Dropping inbound event {eventModel.CorrelationId} of type 
                        {eventModel.EventType}. Loaded step {loadedStep?.GetType().Name} does not like events.");
                return;
            }


            IEventHandler handler = _eventHandlerFactory.GetEventHandler(eventModel);
            
            // The step is captured when the event is received, so the handler later acts on that
            // step even if another step has loaded since.
            var queuedEvent = new QueuedEvent(handler, eventModel, loadedStep);

            _eventQueue.AddEvent(queuedEvent);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Cancels the queue's loop and wakes it so its thread can leave.
                _eventQueue.Dispose();
            }

            disposed = true;
        }
    }
}
