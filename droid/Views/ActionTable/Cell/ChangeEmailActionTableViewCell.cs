/*
 * Defines three dashboard cell types that each wrap a view the caller has already inflated. Two of
 * them narrow the styling to the child with the DashboardBannerView id: they look that child up on
 * every StyleView call and pass it to the base styling in place of the root view. The third keeps
 * the base styling of the whole view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps;
  
namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class ChangeEmailActionTableViewCell : DashboardActionTableViewCell
    {
        public ChangeEmailActionTableViewCell(View view) : base(view)
        {
        }

        protected override void StyleView(View viewToStyle)
        {
            // Styling targets the banner child rather than the root, so the outer layout keeps its
            // own look.
            var layout = viewToStyle.FindViewById(Resource.Id.DashboardBannerView);
            base.StyleView(layout);
        }
    }

    public class IdentityDetailsActionTableViewCell : DashboardActionTableViewCell
    {
        public IdentityDetailsActionTableViewCell(View view) : base(view)
        {
        }

        protected override void StyleView(View viewToStyle)
        {
            var layout = viewToStyle.FindViewById(Resource.Id.DashboardBannerView);
            base.StyleView(layout);
        }
    }

    public class HowToUseActionTableViewCell : DashboardActionTableViewCell
    {
        public HowToUseActionTableViewCell(View view) : base(view)
        {
        }
    }
}
