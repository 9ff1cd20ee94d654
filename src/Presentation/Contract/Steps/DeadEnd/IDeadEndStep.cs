/*
 * Marker for dead-end steps that adds no members to IStep.
 */
namespace pribeRel.Presentation.Contract.Steps.DeadEnd
{
    public interface IDeadEndStep : IStep
    {
    }
}
