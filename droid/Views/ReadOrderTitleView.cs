using Android.Content;
using Android.Util;
using Android.Views;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A titled row with a leading icon (the identity strength pop-up's Basic / Standard / Strong lines): the same
    /// parts as <see cref="ReadOrderView"/>, but read by accessibility services as one item — the row takes the focus
    /// and its <c>ContentDescription</c> (set by the screen, "title, description") is what is read; the parts
    /// themselves are hidden from accessibility.
    /// </summary>
    public class ReadOrderTitleView : ReadOrderView
    {
        public ReadOrderTitleView(Context context) : base(context)
        {
        }

        public ReadOrderTitleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ReadOrderTitleView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Called from the base constructor, before this class's constructor body runs. The row
        /// takes the focus, and its parts are hidden so they are not read a second time.
        /// </summary>
        protected override void OnBuilt()
        {
            Focusable = true;
            ImportantForAccessibility = ImportantForAccessibility.Yes;
            Title.ImportantForAccessibility = ImportantForAccessibility.No;
            Description.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
