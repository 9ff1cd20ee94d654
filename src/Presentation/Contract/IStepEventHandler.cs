/*
 * Reports whether a given step handles events.
 */
namespace pribeRel.Presentation.Contract
{
    public interface IStepEventHandler
    {
        bool StepHandlesEvents(IStep step);
    }
}
