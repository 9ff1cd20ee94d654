/*
 * Polls the event queue on a background task while listening. Every five seconds it asks for the
 * next event, but only when there is a signed-in principal and the device is registered. Each
 * event is raised through OnEventReceived, mapped to the model of its type. Start and stop share
 * one cancellation source under a lock. A running loop holds its own token, so stopping cancels
 * that loop and a later start begins a fresh one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Listens for the server's events by asking the device's event queue for the next event every few seconds
    /// while listening, and raises each event as the model of its type.
    /// </summary>
    public class PollingEventListenerComponent : IEventListenerComponent
    {
        private const int PollingIntervalMilliseconds = 5000;

        private readonly ILogger _logger;
        private readonly IApplication _application;
        private readonly IMapper _mapper;
        private readonly IEventComponent _eventComponent;
        /// <summary>
        /// Guards _listening so concurrent start and stop calls cannot both create a loop or miss
        /// each other's source.
        /// </summary>
        private readonly object _listeningLock = new object();

        private CancellationTokenSource _listening;

        public event EventHandler<InboundEventModel> OnEventReceived;

        public PollingEventListenerComponent(ILogger logger, IApplication application, IMapper mapper, IEventComponent eventComponent)
        {
            _logger = logger;
            _application = application;
            _mapper = mapper;
            _eventComponent = eventComponent;
        }

        public void StartListening()
        {
            lock (_listeningLock)
            {
                // A second start while listening is ignored, so there is never more than one loop
                // per listener.
                if (_listening != null)
                {
                    return;
                }

                _listening = new CancellationTokenSource();
                // The token is taken before the task starts, so the loop keeps working on it after
                // StopListening sets the field to null.
                var cancellationToken = _listening.Token;
                Task.Run(() => PollAsync(cancellationToken));
            }
        }

        public void StopListening()
        {
            lock (_listeningLock)
            {
                // Cancelling is enough to end the loop, and clearing the field lets the next
                // StartListening create a new source. Stopping when not listening does nothing.
                _listening?.Cancel();
                _listening = null;
            }
        }

        private async Task PollAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // the event queue belongs to the signed-in identity on a registered device
                if (_application.CurrentSession.AuthenticatedContext.Current != null && _application.Device.IsRegistered)
                {
                    // The session and device are checked again every round, so a loop started
                    // before sign-in or registration just waits until both hold.
                    await ReceiveNextEventAsync(cancellationToken);
                }

                try
                {
                    // The delay runs after each request, so rounds are at least five seconds apart
                    // plus the request's time. Cancelling during the delay ends the loop at once
                    // instead of after the full wait.
                    await Task.Delay(PollingIntervalMilliseconds, cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }
        }

        private async Task ReceiveNextEventAsync(CancellationToken cancellationToken)
        {
            try
            {
                var result = await _eventComponent.GetNextEventAsync();

                // An error result is logged as a warning and the loop carries on at the next
                // round; the message parts may be null.
                if (result.HasError)
                {
                    var message = result.Error.ErrorMessage;
                    _logger.Warning($"Unable to get the next event: {message?.Description} error code: {message?.Code}");
                    return;
                }

                // A result that is neither an error nor successful raises nothing. An event
                // received after stopping began is not raised either.
                if (result.Successful && !cancellationToken.IsCancellationRequested)
                {
                    // Handlers run on the polling task's thread. An exception they throw is caught
                    // below and logged as a failed queue request.
                    OnEventReceived?.Invoke(this, ToEventOfItsType(result.Response));
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Unable to get the next event", exception,
                    (exception as CodedException)?.Code ?? BusinessExceptionCode.InvalidEventQueueRequest.ToString());
            }
        }

        private InboundEventModel ToEventOfItsType(InboundEventModel inboundEvent)
        {
            // Known event types are mapped with AutoMapper to their own model, so handlers can
            // switch on the runtime type. Any other type is raised as the plain inbound event.
            switch (inboundEvent.EventType)
            {
                case InboundEventType.AuthenticationRequired:
                    return _mapper.Map<AuthenticationRequiredEventModel>(inboundEvent);
                case InboundEventType.CredentialRenewalRequired:
                    return _mapper.Map<RenewalRequiredEvent>(inboundEvent);
                case InboundEventType.CredentialBoundToDevice:
                    return _mapper.Map<CredentialBoundEvent>(inboundEvent);
                default:
                    return inboundEvent;
            }
        }
    }
}
