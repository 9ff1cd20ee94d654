/*
 * Shows a dashboard section header, looking up its views once in the constructor. Bind writes the
 * header label into the title. It also sets a content description on the row background that joins
 * that label and the item's description for accessibility services.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class DashboardHeaderViewCell : RecyclerView.ViewHolder
    {
        private readonly ImageView _documentImageView;
        private readonly ImageView _arrowImageView;
        private readonly TextView _titleView;
        private readonly View _backgroundView;

        public DashboardHeaderViewCell(View view) : base(view)
        {
            // SetPadding takes raw pixels, so these 20s do not scale with screen density.
            view.SetPadding(0, 20, 0, 20);
            _documentImageView = view.FindViewById<ImageView>(Resource.Id.view_dashboard_action_header_image);
            _arrowImageView = view.FindViewById<ImageView>(Resource.Id.view_dashboard_action_header_arrow_image);
            _titleView = view.FindViewById<TextView>(Resource.Id.view_dashboard_action_header_title);
            _backgroundView = view.FindViewById(Resource.Id.row);
        }

        public void Bind(StepSectionActionHeader item)
        {
            _titleView.Text = item.Title.Label;
            _backgroundView.ContentDescription = $"{item.Title.Label}. {item.Description}";
        }
    }
}
