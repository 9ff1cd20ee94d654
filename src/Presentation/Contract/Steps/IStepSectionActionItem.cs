/*
 * Section whose title is a tappable StepSectionActionControl of string.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSectionActionItem : IStepSection
    {
        StepSectionActionControl<string> ActionTitle { get; }
    }
}
