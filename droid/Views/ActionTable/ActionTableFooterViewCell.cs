using Android.Views;
using AndroidX.AppCompat.App;
using pribeRel.Presentation.Contract.Steps;

// ReSharper disable once CheckNamespace
namespace pribeRel.Droid.Views.ActionTable
{
    /// <summary>
    /// Create a footer view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{IActionTableSectionLabelItem}" />
    public class ActionTableFooterViewCell : ActionTableBaseViewCell<StepSectionFooter>
    {
        public ActionTableFooterViewCell(View view) : base(view)
        {
        }

        /// <summary>
        /// Footer text comes from Title.Label, whereas the label cells use Title.Value.
        /// </summary>
        protected override void BindSetup()
        {
            Title.Text = Item.Title.Label;
        }

    }
}
