/*
 * Chooses a handler for an inbound event by its EventType and resolves it through the dependency
 * service. Three types are supported: AuthenticationRequired, CredentialRenewalRequired and
 * CredentialBoundToDevice. Any other type raises ArgumentException, so a new event type needs both
 * a handler and a branch here.
 */
using System;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract.Event;
using pribeRel.Services.Dependency.Contract;

namespace pribeRel.Presentation.Event
{
    public class EventHandlerFactory : IEventHandlerFactory
    {
        private IDependencyService _dependencyService;

        public EventHandlerFactory(IDependencyService dependencyService)
        {
            _dependencyService = dependencyService;
        }

        public IEventHandler GetEventHandler(InboundEventModel inboundEvent)
        {
            if (inboundEvent.EventType == InboundEventType.AuthenticationRequired)
            {
                return _dependencyService.Resolve<AuthenticationEventHandler>();
            }

            if (inboundEvent.EventType == InboundEventType.CredentialRenewalRequired)
            {
                return _dependencyService.Resolve<RenewalRequiredEventHandler>();
            }

            if (inboundEvent.EventType == InboundEventType.CredentialBoundToDevice)
            {
                return _dependencyService.Resolve<CredentialBoundEventHandler>();
            }

            throw new ArgumentException("Event model not supported");
        }
    }
}
