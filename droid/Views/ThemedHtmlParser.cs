/*
 * Turns an HTML string into styled spans and puts them on a TextView. A fluent set of setters
 * stores link colour, underline, bold handling, fonts, alignment and the HTML mode, and each
 * setter returns the parser. ApplyToTextView rebuilds the spans from the HTML on every call. Links
 * are reported through LinkClicked when it has handlers; otherwise they stay as URLSpans. The
 * helper span classes style text. ScrollMovementMethodWithLinkAware turns a tap on a link into a
 * call to that span's OnClick, while other gestures still scroll the text.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;

namespace pribeRel.Droid.Views
{
    public class LinkClickEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the href of the clicked link.
        /// </summary>
        public LinkClickEventArgs(string url)
        {
            this.Url = url;
        }

        public string Url { get; }
    }

    public class ThemedHtmlParser
    {
        private Color _linkColor = Color.Blue;
        private bool _underlineLinks;
        private bool _boldLinks;
        private Color _highlightColour = Color.Transparent;
        private Typeface _boldFont;
        private Typeface _normalFont;
        private GravityFlags _alignment;
        private FromHtmlOptions _htmlOption = FromHtmlOptions.ModeCompact;

        private string _htmlString;

        /// <summary>
        /// Whether this has handlers at GetSpans time decides whether URLSpans are replaced.
        /// </summary>
        public event LinkClickEventHandler LinkClicked;

        public ThemedHtmlParser(string htmlString)
        {
            _htmlString = htmlString;
        }

        public ThemedHtmlParser UpdateText(string text)
        {
            _htmlString = text;
            return this;
        }

        public ThemedHtmlParser LinkColor(Color color)
        {
            _linkColor = color;
            return this;
        }

        public ThemedHtmlParser UnderlineLinks(bool underline)
        {
            _underlineLinks = underline;
            return this;
        }

        public ThemedHtmlParser TextAlignment(GravityFlags alignment)
        {
            _alignment = alignment;
            return this;
        }

        public ThemedHtmlParser BoldLinks(bool bold)
        {
            _boldLinks = bold;
            return this;
        }

        public ThemedHtmlParser HighlightColor(Color color)
        {
            _highlightColour = color;
            return this;
        }

        public ThemedHtmlParser BoldFont(Typeface font)
        {
            _boldFont = font;
            return this;
        }

        public ThemedHtmlParser NormalFont(Typeface font)
        {
            _normalFont = font;
            return this;
        }

        public ThemedHtmlParser HtmlOption(FromHtmlOptions htmlOption)
        {
            _htmlOption = htmlOption;
            return this;
        }

        public void ApplyToTextView(TextView textView)
        {
            var spans = GetSpans();
            var spanCountArray = spans.GetSpans(0, spans.Length(), Java.Lang.Class.FromType(typeof(URLSpan)));
            var clickableSpanCount = spans.GetSpans(0, spans.Length(), Java.Lang.Class.FromType(typeof(InternalLinkClickableSpan))).Count();
            // A link-aware movement method is installed only when a link exists. Otherwise the
            // TextView keeps whatever movement method it already had.
            if (spanCountArray.Count() > 0 || clickableSpanCount > 0)
            {
                textView.MovementMethod = new ScrollMovementMethodWithLinkAware(textView.Context);
            }
            textView.SetLinkTextColor(_linkColor);
            textView.SetHighlightColor(_highlightColour);
            textView.TextFormatted = spans;
            textView.Gravity = _alignment;
        }

        protected virtual void OnLinkClicked(LinkClickEventArgs args)
        {
            LinkClicked?.Invoke(this, args);
        }

        private SpannableStringBuilder GetSpans()
        {
            // The cast relies on FromHtml returning a SpannableStringBuilder, which Android's
            // implementation does.
            var spans = (SpannableStringBuilder) Android.Text.Html.FromHtml(_htmlString, _htmlOption);
            var urlSpans = spans.GetSpans(0, spans.Length(), Java.Lang.Class.FromType(typeof(URLSpan)));

            for (var i = 0; i < urlSpans.Length; i++)
            {
                // Declared inside the loop, so each click lambda captures its own link URL.
                var urlSpan = (URLSpan) urlSpans[i];

                var start = spans.GetSpanStart(urlSpan);
                var end = spans.GetSpanEnd(urlSpan);

                // Every link gets either a real underline or a NoUnderlineSpan, over the same
                // range as the link.
                spans.SetSpan(_underlineLinks ? new UnderlineSpan() : (CharacterStyle) new NoUnderlineSpan(), start,
                    end, 0);

                // only remove URLSpan if we are handling the link clicks
                if (LinkClicked != null)
                {
                    // The URLSpan is swapped for a span that raises LinkClicked with the link's
                    // URL. Without handlers the URLSpan stays, and a tap uses its own OnClick.
                    spans.SetSpan(new InternalLinkClickableSpan(() => { OnLinkClicked(new LinkClickEventArgs(urlSpan.URL)); }), start, end, 0);
                    spans.RemoveSpan(urlSpan);
                }
            }

            if (_normalFont != null)
            {
                // Applies the normal font to the whole text, not only to links.
                spans.SetSpan(new CustomTypefaceSpan(_normalFont), 0, spans.Length(), SpanTypes.ExclusiveExclusive);
            }

            // Three cases. If bold is off, bold spans are removed. If bold is on with a bold font,
            // bold spans are replaced by that font. If bold is on without a font, this block is
            // skipped and standard bold stays. For example, "<b>Hi</b>" becomes plain text, the
            // custom font, or standard bold respectively.
            if ((_boldLinks && _boldFont != null) || !_boldLinks)
            {
                var styleSpans = spans.GetSpans(0, spans.Length(), Java.Lang.Class.FromType(typeof(StyleSpan)));
                foreach (var item in styleSpans.Cast<StyleSpan>())
                {
                    // Matches every plain bold span from the HTML, not only spans on links.
                    // BoldItalic spans are never matched.
                    if (!_boldLinks && item.Style == TypefaceStyle.Bold)
                    {
                        spans.RemoveSpan(item);
                    }
                    else if (_boldLinks && item.Style == TypefaceStyle.Bold && _boldFont != null)
                    {
                        // Replace the bold style span with the custom bold font
                        var start = spans.GetSpanStart(item);
                        var end = spans.GetSpanEnd(item);
                        spans.RemoveSpan(item);
                        spans.SetSpan(new CustomTypefaceSpan(_boldFont), start, end, SpanTypes.ExclusiveExclusive);
                    }
                }
            }

            return spans;
        }
    }

    /// <summary>
    /// An UnderlineSpan subclass that turns the underline off in the paint.
    /// </summary>
    public class NoUnderlineSpan : UnderlineSpan
    {
        public override void UpdateDrawState(TextPaint ds)
        {
            ds.UnderlineText = false;
        }
    }

    /// <summary>
    /// Sets the typeface both when measuring and when drawing, so text widths match what is drawn.
    /// </summary>
    public class CustomTypefaceSpan : MetricAffectingSpan
    {
        private readonly Typeface _typeface;

        public CustomTypefaceSpan(Typeface typeface)
        {
            _typeface = typeface;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            ApplyCustomTypeFace(tp, _typeface);
        }

        public override void UpdateMeasureState(TextPaint textPaint)
        {
            ApplyCustomTypeFace(textPaint, _typeface);
        }

        private void ApplyCustomTypeFace(Android.Graphics.Paint paint, Typeface tf)
        {
            paint.SetTypeface(tf);
        }
    }

    /// <summary>
    /// Returning true for both taps makes the detector report a completed single tap as handled.
    /// Down events are still left unhandled.
    /// </summary>
    public class GestureDetectorWithTapsHandledListener : GestureDetector.SimpleOnGestureListener
    {
        public override bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            return true;
        }
    }

    /// <summary>
    /// A scrolling movement method that also makes links respond to taps.
    /// </summary>
    public class ScrollMovementMethodWithLinkAware : ScrollingMovementMethod
    {
        private readonly GestureDetector _detector;

        public ScrollMovementMethodWithLinkAware(Context context)
        {
            _detector = new GestureDetector(context, new GestureDetectorWithTapsHandledListener());
        }

        public override bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent e)
        {
            // If the touch event consumed by GestureDetector, we know it's a tap, otherwise it's some other type of gesture/movement
            if (_detector.OnTouchEvent(e))
            {
                // Avoid Xamarin strict mode errors: https://forums.xamarin.com/discussion/118539/stricmode-error-invalid-thread-access
                // Opting to click the span here which inherently does it on the main thread - since we know that widget/textview are always in main thread anyway

                // Touch coords are wrong if layer has scrollX set, the next lines of code fix that
                var touchX = (int) e.GetX();
                var touchY = (int) e.GetY();
                // Converts view coordinates to text-layout coordinates. Example: a touch at x 100
                // with left padding 20 and ScrollX 30 gives 100 - 20 + 30 = 110.
                touchX -= widget.TotalPaddingLeft;
                touchY -= widget.TotalPaddingTop;
                touchX += widget.ScrollX;
                touchY += widget.ScrollY;

                var layout = widget.Layout;
                var line = layout.GetLineForVertical(touchY);
                var offset = layout.GetOffsetForHorizontal(line, touchX);
                // Both URLSpan and InternalLinkClickableSpan are ClickableSpans. Only the first
                // span at that character offset is clicked.
                var link = ((ISpanned) buffer).GetSpans(offset, offset, Java.Lang.Class.FromType(typeof(ClickableSpan)));
                if (link.Length != 0)
                {
                    ((ClickableSpan) link[0]).OnClick(widget);
                    return true;
                }
            }

            // Non-tap gestures, and taps that miss a link, fall back to normal scrolling
            // behaviour.
            return base.OnTouchEvent(widget, buffer, e);
        }
    }

    /// <summary>
    /// Runs the supplied action when clicked. A null action does nothing.
    /// </summary>
    internal class InternalLinkClickableSpan : ClickableSpan
    {
        private readonly Action _click;

        public InternalLinkClickableSpan(Action click)
        {
            _click = click;
        }

        public override void OnClick(View widget)
        {
            _click?.Invoke();
        }
    }
}
