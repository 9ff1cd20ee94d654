/*
 * Exposes OnEventReceived for inbound events, with StartListening and StopListening to switch
 * listening.
 */
using System;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IEventListenerComponent
    {
        event EventHandler<InboundEventModel> OnEventReceived;

        void StartListening();

        void StopListening();
    }
}
