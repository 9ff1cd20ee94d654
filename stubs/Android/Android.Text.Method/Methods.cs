// Stand-in for Android.Text.Method (Mono.Android): movement methods (how a TextView answers touches — the link-aware ones
// click the ClickableSpan under the finger) and transformation methods (PasswordTransformationMethod shows dots).
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject
    {
        bool OnTouchEvent(TextView widget, ISpannable text, MotionEvent e);
        bool CanSelectArbitrarily();
    }

    public interface ITransformationMethod : Android.Runtime.IJavaObject
    {
        ICharSequence GetTransformationFormatted(ICharSequence source, View view);
    }

    public class BaseMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public virtual bool OnTouchEvent(TextView widget, ISpannable text, MotionEvent e) => false;

        public virtual bool CanSelectArbitrarily() => false;
    }

    /// <summary>
    /// Touches do not scroll the text here, because OnTouchEvent keeps BaseMovementMethod's false;
    /// Android's ScrollingMovementMethod scrolls on drags.
    /// </summary>
    public class ScrollingMovementMethod : BaseMovementMethod
    {
        private static ScrollingMovementMethod _instance;

        public ScrollingMovementMethod()
        {
        }

        public static IMovementMethod Instance => _instance ?? (_instance = new ScrollingMovementMethod());
    }

    public class LinkMovementMethod : ScrollingMovementMethod
    {
        private static LinkMovementMethod _instance;

        /// <summary>
        /// This stub acts only on the up event and keeps CanSelectArbitrarily false; Android's
        /// LinkMovementMethod also selects the link on the down event and returns true there.
        /// </summary>
        public new static IMovementMethod Instance => _instance ?? (_instance = new LinkMovementMethod());

        /// <summary>On the up event, clicks the ClickableSpan at the touched character, if any.</summary>
        public override bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                var x = (int)e.GetX() - widget.TotalPaddingLeft + widget.ScrollX;
                var y = (int)e.GetY() - widget.TotalPaddingTop + widget.ScrollY;
                var layout = widget.Layout;
                var offset = layout.GetOffsetForHorizontal(layout.GetLineForVertical(y), x);
                var links = buffer.GetSpans(offset, offset, Class.FromType(typeof(ClickableSpan)));
                if (links.Length != 0)
                {
                    ((ClickableSpan)links[0]).OnClick(widget);
                    return true;
                }
            }
            return base.OnTouchEvent(widget, buffer, e);
        }
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        private static PasswordTransformationMethod _instance;

        public static PasswordTransformationMethod Instance => _instance ?? (_instance = new PasswordTransformationMethod());

        public ICharSequence GetTransformationFormatted(ICharSequence source, View view) =>
            new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }
}
