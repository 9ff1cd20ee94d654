/*
 * Shows a label item as two text fields, the title and the label value, found in the inflated
 * layout by id. The adapter uses it for both horizontal and vertical label rows, which differ only
 * in layout.
 */
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using pribeRel.Presentation.Contract.Steps;

// ReSharper disable once CheckNamespace
namespace pribeRel.Droid.Views.ActionTable
{
    /// <summary>
    /// Create a label view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{IActionTableSectionLabelItem}" />
    public class ActionTableLabelViewCell : ActionTableBaseViewCell<StepSectionLabelItem>
    {
        private readonly TextView _description;

        public ActionTableLabelViewCell(View view) : base(view)
        {
            _description = view.FindViewById<TextView>(Resource.Id.action_table_cell_description);
        }

        protected override void BindSetup()
        {
            Title.Text = Item.Title.Value;
            _description.Text = Item.LabelValue.Value;
        }

    }
}
