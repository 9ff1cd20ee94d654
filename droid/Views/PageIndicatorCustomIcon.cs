using Android.Content;
using Android.Util;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// One dot of a pager's page indicator (the icon on a tab of the indicator's TabLayout). Nothing in the app makes
    /// one; the class is here because <c>IBindingContainer</c> names it in the registered name of
    /// <c>Bind(PageControl, TabLayout, ViewPager)</c>.
    /// </summary>
    public class PageIndicatorCustomIcon : ImageView
    {
        /// <summary>
        /// Used when made in code.
        /// </summary>
        public PageIndicatorCustomIcon(Context context) : base(context)
        {
        }

        /// <summary>
        /// This constructor lets the icon be inflated from a layout.
        /// </summary>
        public PageIndicatorCustomIcon(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
