/*
 * Base list item with a title control that follows the item's enabled flag. The two-argument
 * constructor makes the item clickable and enabled, and ShowIndicator starts true.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionItem : StepSectionBase, IStepSectionItem
    {
        public StepSectionControl<string> Title { get; protected set; }

        public bool ShowIndicator { get; protected set; } = true;

        public StepSectionItem(string title, string locatorId) : this(title, true, true, locatorId)
        {
        }

        public StepSectionItem(string title, bool clickable, bool enabled, string locatorId) : base(clickable, enabled)
        {
            Title = new StepSectionControl<string>(title, title, locatorId, enabled);
        }
    }
}
