// Stand-in helper (no Mono.Android counterpart): how the views read android:* attributes of a layout file from the
// IAttributeSet given to their (Context, IAttributeSet) constructor, through the real IAttributeSet API:
// GetAttributeValue (text; "@string/x" is resolved, by the attribute set or here through Context.Resources),
// GetAttributeResourceValue ("@+id/x", "@drawable/x", "@dimen/x" -> the id), GetAttributeBooleanValue.
using System;
using System.Globalization;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    internal static class AttributeReader
    {
        internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        internal static string Raw(IAttributeSet attrs, string name) => attrs?.GetAttributeValue(AndroidNamespace, name);

        internal static string Text(Context context, IAttributeSet attrs, string name)
        {
            var value = Raw(attrs, name);
            if (value == null || !value.StartsWith("@", StringComparison.Ordinal) || context?.Resources == null)
                return value;
            var (package, kind, entry) = Split(context, value);
            if (kind != "string")
                return value;
            var id = context.Resources.GetIdentifier(entry, kind, package);
            return id == 0 ? value : context.Resources.GetString(id);
        }

        internal static bool? Bool(Context context, IAttributeSet attrs, string name)
        {
            if (Raw(attrs, name) == null)
                return null;
            return attrs.GetAttributeBooleanValue(AndroidNamespace, name, false);
        }

        internal static float? Float(IAttributeSet attrs, string name)
        {
            var value = Raw(attrs, name);
            if (value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
                return result;
            return null;
        }

        /// <summary>A resource reference ("@+id/name", "@drawable/name", "@android:id/text1") as an id; 0 when absent.</summary>
        internal static int ResourceId(Context context, IAttributeSet attrs, string name, string defaultKind)
        {
            var value = Raw(attrs, name);
            if (string.IsNullOrEmpty(value))
                return 0;
            return attrs.GetAttributeResourceValue(AndroidNamespace, name, 0);
        }

        /// <summary>match_parent -> -1, wrap_content -> -2, "12dp"/"12px"/"12sp" -> 12, "@dimen/x" -> its pixel size; null when absent.</summary>
        internal static int? Dimension(Context context, IAttributeSet attrs, string name)
        {
            var value = Raw(attrs, name);
            if (string.IsNullOrEmpty(value))
                return null;
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
            }
            if (value.StartsWith("@", StringComparison.Ordinal))
            {
                var id = attrs.GetAttributeResourceValue(AndroidNamespace, name, 0);
                return id == 0 || context?.Resources == null ? (int?)null : context.Resources.GetDimensionPixelSize(id);
            }
            // The unit suffix is dropped and the number rounded, so "12dp" gives 12 and "12.6px"
            // gives 13, while Android converts dp and sp to pixels by the display density.
            var end = 0;
            while (end < value.Length && (char.IsDigit(value[end]) || value[end] == '.' || value[end] == '-'))
                end++;
            return float.TryParse(value.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                ? (int)Math.Round(number)
                : (int?)null;
        }

        // "@+id/name" -> (package, "id", "name"); "@android:string/ok" -> ("android", "string", "ok").
        private static (string package, string kind, string entry) Split(Context context, string reference)
        {
            var body = reference.TrimStart('@', '+', '?');
            string package = context?.PackageName;
            var colon = body.IndexOf(':');
            if (colon >= 0)
            {
                package = body.Substring(0, colon);
                body = body.Substring(colon + 1);
            }
            var slash = body.IndexOf('/');
            return slash < 0 ? (package, null, body) : (package, body.Substring(0, slash), body.Substring(slash + 1));
        }
    }
}
