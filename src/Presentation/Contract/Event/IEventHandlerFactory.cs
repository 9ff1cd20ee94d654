/*
 * Chooses the IEventHandler for a given inbound event model.
 */
using pribeRel.Business.Contract.Model;

namespace pribeRel.Presentation.Contract.Event
{
    public interface IEventHandlerFactory
    {
        IEventHandler GetEventHandler(InboundEventModel inboundEventModel);
    }
}
