/*
 * Receives notice when a step starts loading and when it finishes.
 */
namespace pribeRel.Presentation.Contract
{
    public interface IServerEventManager
    {
        void DidFinishLoadingStep(IStep step);
        void DidStartLoadingStep(IStep newStep);
    }
}
