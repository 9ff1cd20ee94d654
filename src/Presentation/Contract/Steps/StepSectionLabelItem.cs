/*
 * Non-clickable item pairing a title with a label value. The value's control uses the title as its
 * label and the locator plus ".label".
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionLabelItem : StepSectionItem
    {
        public StepSectionControl<string> LabelValue { get; }

        public StepSectionLabelLayout LabelLayout { get; }

        public StepSectionLabelItem(string title, string labelValue, StepSectionLabelLayout layout, string locatorId)
            : base(title, false, true, locatorId)
        {
            LabelValue = new StepSectionControl<string>(labelValue, title, locatorId + ".label");
            LabelLayout = layout;
        }
    }
}
