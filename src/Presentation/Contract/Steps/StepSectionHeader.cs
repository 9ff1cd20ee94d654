/*
 * Plain holder for a section title used as both value and label, with the locator passed through
 * unchanged.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionHeader
    {
        public StepSectionControl<string> Title { get; }

        public StepSectionHeader(string title, string locatorId)
        {
            Title = new StepSectionControl<string>(title, title, locatorId);
        }
    }
}
