/*
 * Restyles the default action cell for the dashboard, with larger padding, a bold title
 * appearance, and a trailing icon sized and padded from dimension resources. All styling is done
 * once, in the constructor.
 */
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class DashboardActionTableViewCell : ActionTableViewCell
    {
        public DashboardActionTableViewCell(View view) : base(view)
        {
            StyleView(view);
        }

        /// <summary>
        /// This virtual method runs from this class's constructor, so an override in a subclass
        /// runs before that subclass's constructor body.
        /// </summary>
        protected virtual void StyleView(View viewToStyle)
        {
            //Resources Helper
            var resources = viewToStyle.Context.Resources;
            var spacingSmall = resources.GetDimensionPixelSize(Resource.Dimension.largeSpacing);
            var spacingMedium = resources.GetDimensionPixelSize(Resource.Dimension.mediumSpacing);

            // The right padding adds actionTableHorizontalPadding to the medium spacing, and the
            // other three sides use the medium spacing alone.
            viewToStyle.SetPadding(spacingMedium, spacingMedium, spacingMedium + resources.GetDimensionPixelSize(Resource.Dimension.actionTableHorizontalPadding), spacingMedium);

            Title.SetPadding(spacingSmall, 0, spacingSmall, 0);

            Title.SetTextAppearance(Resource.Style.SansBold16DarkBlue);

            // Width is actionTableIconSize and height is vSpacingXXLarge, given as LinearLayout
            // parameters.
            var layoutParams = new LinearLayout.LayoutParams(resources.GetDimensionPixelSize(Resource.Dimension.actionTableIconSize), resources.GetDimensionPixelSize(Resource.Dimension.vSpacingXXLarge));
            TrailingIcon.LayoutParameters = layoutParams;
            var ivPadding = resources.GetDimensionPixelSize(Resource.Dimension.chevronPadding);
            TrailingIcon.SetPadding(ivPadding, ivPadding, ivPadding, ivPadding);
        }
    }
}
