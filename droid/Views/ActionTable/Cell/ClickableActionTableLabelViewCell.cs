/*
 * Shows a label row with a title and a value, an optional chevron and an optional padlock, and a
 * hotspot that runs the item's tap command. The handler is rebuilt on each bind and attached only
 * when the item is clickable.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    /// <summary>
    /// Create a Clickable horizontal label view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{StepSectionActionableLabelItem}" />
    public class ClickableActionTableLabelViewCell : ActionTableBaseViewCell<StepSectionActionableLabelItem>
    {
        private readonly TextView _description;

        private readonly ImageView _chevron;
        private readonly ImageView _padlock;
        private readonly View _hotspot;

        public ClickableActionTableLabelViewCell(View view) : base(view)
        {
            _description = view.FindViewById<TextView>(Resource.Id.action_table_cell_description);
            _chevron = view.FindViewById<ImageView>(Resource.Id.chevron_image);
            _padlock = view.FindViewById<ImageView>(Resource.Id.padlock_image);
            _hotspot = view.FindViewById<View>(Resource.Id.hotspot);
        }

        protected override void BindSetup()
        {
            Title.Text = Item.Title.Value;
            _description.Text = Item.LabelValue.Value;

            // Gone removes the chevron from layout entirely, so that the text can take its space.
            if (Item.IsChevronHidden)
            {
                _chevron.Visibility = ViewStates.Gone;
            }

            else
            {
                _chevron.Visibility = ViewStates.Visible;
            }

            if (Item.IsPadLockHidden)
            {
                _padlock.Visibility = ViewStates.Gone;
            }

            else
            {
                _padlock.Visibility = ViewStates.Visible;
            }

            _hotspot.Clickable = Item.Clickable;

            // Removing the earlier handler first means a row rebound to an item that cannot be
            // clicked keeps no tap from the item bound before.
            if (OnClickHandler != null)
            {
                _hotspot.Click -= OnClickHandler;
            }
            
            // The lambda reads Item when it is tapped, so it always runs the command of the item
            // bound at that moment.
            OnClickHandler = (sender, e) => { Item.TapCommand.Execute(null); };

            if (Item.Clickable)
            {
                _hotspot.Click += OnClickHandler;
            }
        }
    }
}
