/*
 * Section with a string title control.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSectionItem : IStepSection
    {
        StepSectionControl<string> Title { get; }
    }
}
