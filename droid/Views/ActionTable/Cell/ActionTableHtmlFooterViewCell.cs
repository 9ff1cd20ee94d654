/*
 * Shows a footer whose title label is passed to the TextViewHTML's UpdateText rather than set on a
 * plain text field.
 */
using Android.Views;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    /// <summary>
    /// Create an HTML footer view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{IActionTableSectionLabelItem}" />
    public class ActionTableHtmlFooterViewCell : ActionTableBaseViewCell<StepSectionFooter>
    {
        private readonly TextViewHTML _description;
        public ActionTableHtmlFooterViewCell(View view) : base(view)
        {
            _description = view.FindViewById<TextViewHTML>(Resource.Id.action_table_footer_with_tickbox_cell_title);
        }


        protected override void BindSetup()
        {
            _description.UpdateText(Item.Title.Label);
        }
    }
}
