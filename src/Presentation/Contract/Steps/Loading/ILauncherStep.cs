/*
 * Marker for launcher steps that adds no members to IStep.
 */
namespace pribeRel.Presentation.Contract.Steps.Loading
{
    public interface ILauncherStep : IStep
    {
    }
}
