/*
 * Section footer whose text is both the title's value and its label. Its locator gets ".footer"
 * appended, so "profile" becomes "profile.footer".
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionFooter : StepSectionBase
    {
        public StepSectionControl<string> Title { get; }

        public bool IsHtmlText { get; }

        public StepSectionFooter(string text, string locatorId, bool isHtmlText) : base(false, true)
        {
            Title = new StepSectionControl<string>(text, text, locatorId + ".footer");
            IsHtmlText = isHtmlText;
        }
    }
}
