// Stand-in for Android.Text.Html (Mono.Android): FromHtml keeps the text with the tags taken out, as a phone shows it
// (entities decoded, white space folded, <br> and paragraph breaks as new lines) and marks <a href> with URLSpan,
// <b>/<strong> and <i>/<em> with StyleSpan, <u> with UnderlineSpan. The result is a SpannableStringBuilder.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Text.Style;

namespace Android.Text
{
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public static class Html
    {
        private static readonly Regex Token = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|<!--.*?-->|([^<]+)|<", RegexOptions.Singleline);
        private static readonly Regex Href = new Regex(@"href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);

        [Obsolete("deprecated")]
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var builder = new SpannableStringBuilder();
            var open = new Stack<(string tag, int start, Java.Lang.Object span)>();
            var paragraphBreak = flags == FromHtmlOptions.ModeLegacy ? "\n\n" : "\n";
            foreach (Match m in Token.Matches(source ?? string.Empty))
            {
                if (m.Groups[4].Success || m.Value == "<")
                {
                    AppendText(builder, WebUtility.HtmlDecode(m.Value));
                    continue;
                }
                if (!m.Groups[2].Success)
                    continue;
                var closing = m.Groups[1].Value == "/";
                var tag = m.Groups[2].Value.ToLowerInvariant();
                var attributes = m.Groups[3].Value;
                switch (tag)
                {
                    case "br":
                        builder.Append("\n");
                        continue;
                    case "p":
                    case "div":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                    case "ul":
                    case "ol":
                    case "blockquote":
                        // Under ModeLegacy, Android puts a blank line around div blocks as well;
                        // in this stub a div always gets a single line break.
                        BreakLine(builder, tag == "div" || tag == "ul" || tag == "ol" ? "\n" : paragraphBreak);
                        break;
                    case "li":
                        if (!closing)
                        {
                            BreakLine(builder, "\n");
                            // Android marks a list item with a bullet span; this stub writes a
                            // bullet character and a space into the text instead.
                            builder.Append("\u2022 ");
                        }
                        break;
                }
                if (closing)
                {
                    Close(builder, open, tag);
                    continue;
                }
                if (attributes.TrimEnd().EndsWith("/", StringComparison.Ordinal))
                    continue;
                Java.Lang.Object span = null;
                // Tags Android also styles, such as font, big, small, tt, sub, sup, del, s and
                // strike, get no span here, so their text comes out plain.
                switch (tag)
                {
                    case "a":
                        var href = Href.Match(attributes);
                        if (href.Success)
                            span = new URLSpan(WebUtility.HtmlDecode(href.Groups[1].Success ? href.Groups[1].Value : href.Groups[2].Success ? href.Groups[2].Value : href.Groups[3].Value));
                        break;
                    case "b":
                    case "strong":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                        // Android also enlarges headings with a relative-size span; in this stub
                        // they are only bold.
                        span = new StyleSpan(TypefaceStyle.Bold);
                        break;
                    case "i":
                    case "em":
                    case "cite":
                    case "dfn":
                        span = new StyleSpan(TypefaceStyle.Italic);
                        break;
                    case "u":
                        span = new UnderlineSpan();
                        break;
                }
                open.Push((tag, builder.Length(), span));
            }
            while (open.Count > 0)
                Close(builder, open, open.Peek().tag);
            // Android keeps the trailing line breaks left by a closing block; this stub trims
            // them, along with trailing spaces.
            TrimTrailingBreaks(builder);
            return builder;
        }

        private static void AppendText(SpannableStringBuilder builder, string text)
        {
            // HTML folds runs of white space into one space, and a space after a line start is dropped.
            var folded = Regex.Replace(text, @"\s+", " ");
            var length = builder.Length();
            if (folded.StartsWith(" ", StringComparison.Ordinal) && (length == 0 || builder.CharAt(length - 1) == '\n' || builder.CharAt(length - 1) == ' '))
                folded = folded.Substring(1);
            if (folded.Length > 0)
                builder.Append(folded);
        }

        private static void BreakLine(SpannableStringBuilder builder, string separator)
        {
            var length = builder.Length();
            if (length == 0)
                return;
            var existing = 0;
            while (existing < length && builder.CharAt(length - 1 - existing) == '\n')
                existing++;
            for (var i = existing; i < separator.Length; i++)
                builder.Append("\n");
        }

        private static void Close(SpannableStringBuilder builder, Stack<(string tag, int start, Java.Lang.Object span)> open, string tag)
        {
            if (open.Count == 0 || !HasOpen(open, tag))
                return;
            while (open.Count > 0)
            {
                var (name, start, span) = open.Pop();
                if (span != null && builder.Length() > start)
                    builder.SetSpan(span, start, builder.Length(), SpanTypes.ExclusiveExclusive);
                if (name == tag)
                    break;
            }
        }

        private static bool HasOpen(Stack<(string tag, int start, Java.Lang.Object span)> open, string tag)
        {
            foreach (var entry in open)
                if (entry.tag == tag)
                    return true;
            return false;
        }

        private static void TrimTrailingBreaks(SpannableStringBuilder builder)
        {
            var length = builder.Length();
            var end = length;
            while (end > 0 && (builder.CharAt(end - 1) == '\n' || builder.CharAt(end - 1) == ' '))
                end--;
            if (end < length)
                builder.Delete(end, length);
        }
    }
}
