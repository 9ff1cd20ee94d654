/*
 * Titled section item whose Selected flag is a tappable bool control.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSectionSwitchItem: IStepSectionItem
    {
        StepSectionActionControl<bool> Selected { get; set; }
    }
}
