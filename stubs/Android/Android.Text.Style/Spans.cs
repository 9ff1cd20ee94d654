// Stand-in for the Android.Text.Style spans (Mono.Android) the app uses: CharacterStyle, MetricAffectingSpan, ClickableSpan,
// URLSpan (a click sends the link to the browser as an ACTION_VIEW intent, as a phone does), UnderlineSpan and StyleSpan.
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint textPaint);
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(View widget);

        /// <summary>
        /// Android also sets the text color to the paint's link color here; this stub only
        /// underlines.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds)
        {
            ds.UnderlineText = true;
        }
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        /// <summary>
        /// Android's URLSpan catches the error when no app handles the link; here that error
        /// propagates to the caller.
        /// </summary>
        public override void OnClick(View widget)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL));
            widget.Context.StartActivity(intent);
        }
    }

    public class UnderlineSpan : CharacterStyle
    {
        public UnderlineSpan()
        {
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ds.UnderlineText = true;
        }
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public override void UpdateDrawState(TextPaint ds) => Apply(ds);

        public override void UpdateMeasureState(TextPaint paint) => Apply(paint);

        private void Apply(Paint paint) => paint.SetTypeface(Typeface.Create(paint.Typeface, (paint.Typeface?.Style ?? TypefaceStyle.Normal) | Style));
    }
}
