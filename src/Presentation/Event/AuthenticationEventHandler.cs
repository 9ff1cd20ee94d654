/*
 * Defines two inbound-event handlers. AuthenticationEventHandler starts an authentication-request
 * state for the current step and passes it the completion source that the asynchronous base waits
 * on. It then publishes a transition from the loaded step to the step that state returns.
 * CredentialBoundEventHandler completes a credential renewal synchronously and, after the event is
 * deleted, removes the stored renewal P10 record for the same correlation id. When the event
 * component reports a failed deletion, both handlers log a warning instead of throwing.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.States;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation.Event
{
    public class AuthenticationEventHandler : AsyncEventHandler
    {
        private readonly IEventHandlerState<InboundEventModel> _authRequestState;
        private readonly IEventService _eventService;
        private readonly IEventComponent _eventComponent;

        public AuthenticationEventHandler(IEventHandlerState<InboundEventModel> authRequestState, 
            IEventService eventService, ILogger logger, IEventComponent  eventComponent) : base(logger)
        {
            _authRequestState = authRequestState;
            _eventService = eventService;
            _eventComponent = eventComponent;
        }

        protected override async Task ActionEventAsync(IStep loadedStep, TaskCompletionSource<InboundEventModel> completionHandler, InboundEventModel associatedEvent)
        {
             // The state starts with Command.Continue from the step that was loaded when the event
             // arrived.
             var currentState = new Presentation.Contract.States.StepInfo(loadedStep, Command.Continue);
             // BeginStateAsync receives the completion source. The base handler blocks on that
             // source after this method returns, so the state must complete it.
             var step = await _authRequestState.BeginStateAsync(currentState, completionHandler, associatedEvent);
             // The transition is published only after the state returns. An exception from
             // BeginStateAsync skips the publish and faults the base task.
             _eventService.Publish(EventKey.TransitionRequested, new TransitionIntent(loadedStep, step));      
        }


        /// <summary>
        /// This method is async void, so the base cannot await it and the call returns at the first
        /// await. Exceptions are caught here because they cannot reach the base task's fault
        /// logging.
        /// </summary>
        protected override  async void DeleteEvent(InboundEventModel associatedEvent)
        {
            try
            {
                var result = await _eventComponent.DeleteEventAsync(associatedEvent);
                if (result.HasError)
                {
                    var message = result.Error.ErrorMessage;
                    // A reported error is only logged, and the event is left in place.
                    Logger.Warning($"Unable to delete the event : " + message.Description + "error code : " + message.Code, nameof(DeleteEvent));
                }

            }
            catch (CodedException e)
            {
                Logger.Error($"Failed in {nameof(_eventComponent.DeleteEventAsync)}", e, e.Code, false, nameof(DeleteEvent));
            }
            catch (System.Exception e)
            {
                Logger.Error(BusinessExceptionCode.EventHandlerException.GetDescription(), e, BusinessExceptionCode.EventHandlerException.ToString(), false, nameof(DeleteEvent));
            }


        }
    }

    public class CredentialBoundEventHandler : EventHandler<CredentialBoundEvent>
    {
        private readonly ILocalCredentialComponent _localCredentialComponent;
        private readonly IEventComponent _eventComponent;
        private readonly IRenewalP10Repository _renewalP10Repository;

        public CredentialBoundEventHandler(ILocalCredentialComponent localCredentialComponent, ILogger logger, IEventComponent  eventComponent,
        IRenewalP10Repository renewalP10Repository) : base(logger)
        {
            _localCredentialComponent = localCredentialComponent;
            _eventComponent = eventComponent;
            _renewalP10Repository = renewalP10Repository;
        }

        protected override bool ActionEvent(CredentialBoundEvent inboundEvent)
        {
            // Blocks on the renewal task. The returned boolean decides, in the base, whether the
            // event is deleted.
            var currentState = _localCredentialComponent.CompleteCredentialRenewalAsync(inboundEvent).Result;
            return currentState;
        }

        protected override void DeleteEvent(CredentialBoundEvent inboundEvent)
        {
            var result = _eventComponent.DeleteEventAsync(inboundEvent).Result;

            if (!result.HasError)
            {
                // Runs only after a successful deletion, so a failed deletion leaves the P10
                // record for this correlation id in place.
                _renewalP10Repository.DeleteRenewalP10(inboundEvent.CorrelationId);
            }
            else
            {
                var message = result.Error.ErrorMessage;
                Logger.Warning($"Unable to delete the event : " + message.Description + " error code : " + message.Code, nameof(DeleteEvent));
            }
        }
    }
}
