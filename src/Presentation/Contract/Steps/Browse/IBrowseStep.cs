/*
 * Marker for browse steps that adds no members to IStep.
 */
namespace pribeRel.Presentation.Contract.Steps.Browse
{
    public interface IBrowseStep : IStep
    {
    }
}
