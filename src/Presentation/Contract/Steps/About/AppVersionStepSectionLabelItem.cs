/*
 * Label item with the fixed caption "Version"; the shown value, layout and locator identifier come
 * from the caller.
 */
namespace pribeRel.Presentation.Contract.Steps.About
{
    public class AppVersionStepSectionLabelItem : StepSectionLabelItem
    {
        public AppVersionStepSectionLabelItem(string labelValue, StepSectionLabelLayout layout, string rootLocatorIdentifier) : base("Version", labelValue, layout, rootLocatorIdentifier)
        {
        }
    }
}
