using Android.Content;
using Android.Views;
using AndroidX.AppCompat.App;

// ReSharper disable once CheckNamespace
namespace pribeRel.Droid.Views.ActionTable.Cell
{
    /// <summary>
    /// Create a separator view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{IActionTableSectionLabelItem}" />
    internal class ActionTableSeparatorViewCell : ActionTableBaseViewCell<StepSectionSeparator>
    {
        public ActionTableSeparatorViewCell(View view) : base(view)
        {
        }

        /// <summary>
        /// Nothing to bind; the row consists only of the separator layout.
        /// </summary>
        protected override void BindSetup()
        {
        }
    }
}
