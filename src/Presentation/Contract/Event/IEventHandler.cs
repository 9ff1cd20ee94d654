/*
 * Handles an inbound event for the current step, with an overload that also takes a completion
 * callback.
 */
using pribeRel.Business.Contract.Model;

namespace pribeRel.Presentation.Contract.Event
{
    public interface IEventHandler
    {
        void HandleEvent(IStep currentStep, InboundEventModel inboundEventModel);
        void HandleEvent(IStep currentStep, InboundEventModel inboundEventModel, System.Action completionHandler);
    }
}
