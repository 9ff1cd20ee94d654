/*
 * Base section contract: clickable and enabled flags plus description text.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSection
    {
        bool Clickable { get; }
        bool Enabled { get; }
        string Description { get; }
    }
}
