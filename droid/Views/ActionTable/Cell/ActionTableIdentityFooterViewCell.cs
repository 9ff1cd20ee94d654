/*
 * Shows the identity strength footer with its text and an icon, both chosen by the item's
 * AuthType. The two colours are read once in the constructor, against the view's current theme.
 * BindSetup then picks between the stored colours and drawables, with Basic on one side and every
 * other value on the other.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    /// <summary>
    /// Create an identity strength footer view cell
    /// </summary>
    /// <seealso cref="ActionTableBaseViewCell{IActionTableSectionLabelItem}" />
    public class ActionTableIdentityFooterViewCell : ActionTableBaseViewCell<IdentityStrengthFooter>
    {
        private readonly TextViewHTML _description;
        private readonly Color _basicColor;
        private readonly Color _standardColor;
        private readonly int _greenTickResId;
        private readonly int _redAlertResId;
        private readonly ImageView _icon;

        public ActionTableIdentityFooterViewCell(View view) : base(view)
        {
            _description = view.FindViewById<TextViewHTML>(Resource.Id.action_table_footer_with_tickbox_cell_title);
            _basicColor = view.Resources.GetColor(Resource.Color.dashboard_identity_basic_info_text, view.Context.Theme);
            _standardColor = view.Resources.GetColor(Resource.Color.dashboard_identity_verified_info_text, view.Context.Theme);
            _greenTickResId = Resource.Drawable.ic_tick_green;
            _redAlertResId = Resource.Drawable.ic_alert_red;
            _icon = view.FindViewById<ImageView>(Resource.Id.view_dashboard_action_header_image);
        }

        protected override void BindSetup()
        {
            // Basic gets the basic colour and the red alert icon, and any other AuthType gets the
            // standard colour and the green tick.
            _description.SetTextColor(Item.AuthType == IdentityProofingInformation.Basic ? _basicColor : _standardColor);
            _description.UpdateText(Item.Title.Label);
            _icon.SetImageResource(Item.AuthType == IdentityProofingInformation.Basic ? _redAlertResId : _greenTickResId);
        }
    }
}
