// Stand-in for the Android.Text spanned-text types (Mono.Android): ISpanned, ISpannable, IEditable, SpannableStringBuilder
// (text plus spans — URLSpan, StyleSpan, ClickableSpan, ... — each over a range), SpanTypes, TextPaint and the
// text-change event arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        int NextSpanTransition(int start, int limit, Class type);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(ICharSequence text);
        void Clear();
        IEditable Delete(int st, int en);
        IEditable Insert(int where, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence text);
    }

    [Flags]
    public enum SpanTypes
    {
        Mark = 0x11,
        InclusiveExclusive = 0x11,
        ExclusiveExclusive = 0x21,
        ExclusiveInclusive = 0x22,
        InclusiveInclusive = 0x12,
        Paragraph = 0x33,
        Composing = 0x100,
        Intermediate = 0x200,
    }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private sealed class SpanEntry
        {
            public Java.Lang.Object Span;
            public int Start;
            public int End;
            public SpanTypes Flags;
        }

        private readonly System.Text.StringBuilder _text;
        private readonly List<SpanEntry> _spans = new List<SpanEntry>();

        public SpannableStringBuilder() : this(string.Empty)
        {
        }

        public SpannableStringBuilder(string text)
        {
            _text = new System.Text.StringBuilder(text ?? string.Empty);
        }

        public SpannableStringBuilder(ICharSequence text) : this(text?.ToString())
        {
            // In this stub, GetSpans with a null type yields every span, which is how spans are
            // copied here; Android's SpannableStringBuilder returns an empty array for a null
            // type.
            if (text is ISpanned spanned)
                foreach (var span in spanned.GetSpans(0, spanned.Length(), null))
                    SetSpan(span, spanned.GetSpanStart(span), spanned.GetSpanEnd(span), spanned.GetSpanFlags(span));
        }

        public char CharAt(int index) => _text[index];

        public int Length() => _text.Length;

        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            var sub = new SpannableStringBuilder(_text.ToString(start, end - start));
            foreach (var entry in _spans.Where(s => s.End > start && s.Start < end))
                sub.SetSpan(entry.Span, System.Math.Max(entry.Start, start) - start, System.Math.Min(entry.End, end) - start, entry.Flags);
            return sub;
        }

        public override string ToString() => _text.ToString();

        public IEnumerator<char> GetEnumerator() => ToString().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>The spans of the type (all spans when type is null) that touch the range, in the order they were set.</summary>
        public Java.Lang.Object[] GetSpans(int start, int end, Class type) =>
            _spans.Where(s => (type == null || type.IsInstance(s.Span))
                              && s.Start <= end && s.End >= start
                              && !(s.Start != s.End && start != end && (s.End == start || s.Start == end)))
                .Select(s => s.Span)
                .ToArray();

        public int GetSpanStart(Java.Lang.Object tag) => Find(tag)?.Start ?? -1;

        public int GetSpanEnd(Java.Lang.Object tag) => Find(tag)?.End ?? -1;

        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => Find(tag)?.Flags ?? 0;

        public int NextSpanTransition(int start, int limit, Class type)
        {
            var next = limit;
            foreach (var s in _spans.Where(s => type == null || type.IsInstance(s.Span)))
            {
                if (s.Start > start && s.Start < next)
                    next = s.Start;
                if (s.End > start && s.End < next)
                    next = s.End;
            }
            return next;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Android throws Java's IndexOutOfBoundsException for a bad range; this stub throws
            // .NET's IndexOutOfRangeException, so a catch for the Java type will not see it.
            if (start < 0 || end > _text.Length || start > end)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {_text.Length}");
            var entry = Find(what);
            if (entry == null)
                _spans.Add(new SpanEntry { Span = what, Start = start, End = end, Flags = flags });
            else
            {
                entry.Start = start;
                entry.End = end;
                entry.Flags = flags;
            }
        }

        public void RemoveSpan(Java.Lang.Object what) => _spans.RemoveAll(s => ReferenceEquals(s.Span, what));

        public SpannableStringBuilder Append(string text) => (SpannableStringBuilder)Replace(_text.Length, _text.Length, new Java.Lang.String(text ?? string.Empty));

        public IEditable Append(ICharSequence text) => Replace(_text.Length, _text.Length, text);

        public void Clear()
        {
            _text.Clear();
            _spans.Clear();
        }

        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(string.Empty));

        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);

        /// <summary>Replaces a range; spans after it move with the text, spans inside it shrink.</summary>
        public IEditable Replace(int st, int en, ICharSequence text)
        {
            var inserted = text?.ToString() ?? string.Empty;
            _text.Remove(st, en - st).Insert(st, inserted);
            var delta = inserted.Length - (en - st);
            foreach (var s in _spans)
            {
                s.Start = Shift(s.Start, st, en, delta, true);
                s.End = Shift(s.End, st, en, delta, false);
            }
            if (text is ISpanned spanned)
                foreach (var span in spanned.GetSpans(0, spanned.Length(), null))
                    SetSpan(span, st + spanned.GetSpanStart(span), st + spanned.GetSpanEnd(span), spanned.GetSpanFlags(span));
            return this;
        }

        // Spans are exclusive at both ends: text put in just before a span's start or just after its end stays outside it.
        private static int Shift(int position, int st, int en, int delta, bool isStart)
        {
            // The span's Flags are ignored here; Android moves each end by its point or mark flag,
            // so, for example, an InclusiveInclusive span grows over text inserted at its end.
            if (st == en)
                return position > st || (isStart && position == st) ? position + delta : position;
            if (position >= en)
                return position + delta;
            // A span lying wholly inside a replaced range is kept here at zero length, whereas
            // Android drops such a span when it is ExclusiveExclusive.
            return position > st ? st : position;
        }

        private SpanEntry Find(Java.Lang.Object tag) => _spans.FirstOrDefault(s => ReferenceEquals(s.Span, tag));
    }

    public class TextPaint : Android.Graphics.Paint
    {
        public TextPaint()
        {
        }

        public bool UnderlineText { get; set; }
        public int LinkColor { get; set; }
        public int BgColor { get; set; }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    public interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 0x1,
        ClassNumber = 0x2,
        ClassPhone = 0x3,
        ClassDatetime = 0x4,
        NumberVariationPassword = 0x10,
        TextVariationEmailAddress = 0x20,
        TextVariationPersonName = 0x60,
        TextVariationPassword = 0x80,
        TextVariationVisiblePassword = 0x90,
        DatetimeVariationDate = 0x10,
        TextFlagCapCharacters = 0x1000,
        TextFlagCapWords = 0x2000,
        TextFlagCapSentences = 0x4000,
        TextFlagMultiLine = 0x20000,
        TextFlagNoSuggestions = 0x80000,
    }
}
