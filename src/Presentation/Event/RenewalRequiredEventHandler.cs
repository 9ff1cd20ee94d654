/*
 * Handles a renewal-required event by starting a credential renewal and blocking on its result on
 * the base handler's worker task. The boolean from StartCredentialRenewalAsync decides, in the
 * base, whether the event is deleted. A deletion that the event component reports as failed is
 * logged as a warning and is not retried.
 */
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation.Event
{
    public class RenewalRequiredEventHandler : EventHandler<RenewalRequiredEvent>
    {
        private readonly ILocalCredentialComponent _localCredentialComponent;
        private readonly IEventComponent _eventComponent;

        public RenewalRequiredEventHandler(ILocalCredentialComponent localCredentialComponent, ILogger logger, IEventComponent eventComponent) : base(logger)
        {
            _localCredentialComponent = localCredentialComponent;
            _eventComponent = eventComponent;
        }

        protected override bool ActionEvent(RenewalRequiredEvent inboundEvent)
        {
            // Result wraps any failure in an AggregateException, which faults the base task.
            var currentState = _localCredentialComponent.StartCredentialRenewalAsync(inboundEvent).Result;
            return currentState;
        }

        protected override void DeleteEvent(RenewalRequiredEvent inboundEvent)
        {
            var result = _eventComponent.DeleteEventAsync(inboundEvent).Result;
            if (result.HasError)
            {
                var message = result.Error.ErrorMessage; 
                Logger.Warning($"Unable to delete the event : " + message.Description + " error code : " + message.Code, nameof(DeleteEvent));
            }
        }
    }
}
