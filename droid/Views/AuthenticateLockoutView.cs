/*
 * A layout that marks itself important for accessibility and reports the view model's lockout
 * description as its accessibility text.
 */
using Android.Content;
using Android.Views;
using Android.Util;
using Android.OS;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using Java.Lang;

namespace pribeRel.Droid.Views
{
    public class AuthenticateLockoutView : Android.Widget.LinearLayout
    {
        /// <summary>
        /// The description getter reads this on every request, so it must be set before
        /// accessibility services query the view.
        /// </summary>
        public AuthenticateViewModel ViewModel { get; set; }

        public AuthenticateLockoutView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
            CommonInit();
        }

        private void CommonInit()
        {
            this.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        public override ICharSequence ContentDescriptionFormatted
        {
            get
            {
                return new Java.Lang.String(ViewModel?.LockoutDescription);
            }
        }
    }
}
