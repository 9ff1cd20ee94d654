// Stand-in for Android.Text.Layout (Mono.Android): where the characters of a TextView's text sit. Nothing is drawn, so the
// text is laid out as if each character were half the text size wide and each line 1.2 text sizes high, one line per
// "\n"-separated paragraph.
using System;

namespace Android.Text
{
    public class Layout : Java.Lang.Object
    {
        private readonly string[] _lines;
        private readonly float _charWidth;
        private readonly float _lineHeight;

        internal Layout(string text, float textSize)
        {
            _lines = (text ?? string.Empty).Split('\n');
            _charWidth = Math.Max(1f, textSize / 2f);
            _lineHeight = Math.Max(1f, textSize * 1.2f);
        }

        public int LineCount => _lines.Length;

        public int GetLineForVertical(int vertical) => Math.Max(0, Math.Min(_lines.Length - 1, (int)(vertical / _lineHeight)));

        public int GetLineStart(int line)
        {
            var start = 0;
            for (var i = 0; i < line && i < _lines.Length; i++)
                start += _lines[i].Length + 1;
            return start;
        }

        public int GetLineEnd(int line) => GetLineStart(line) + (line < _lines.Length ? _lines[line].Length : 0);

        public int GetLineForOffset(int offset)
        {
            var line = 0;
            while (line < _lines.Length - 1 && offset > GetLineEnd(line))
                line++;
            return line;
        }

        public int GetLineTop(int line) => (int)(Math.Max(0, line) * _lineHeight);

        public int GetLineBottom(int line) => (int)((Math.Max(0, line) + 1) * _lineHeight);

        /// <summary>Where the character at the offset starts, from the left of the text.</summary>
        public float GetPrimaryHorizontal(int offset) => (offset - GetLineStart(GetLineForOffset(offset))) * _charWidth;

        public int GetOffsetForHorizontal(int line, float horiz)
        {
            line = Math.Max(0, Math.Min(_lines.Length - 1, line));
            var column = Math.Max(0, Math.Min(_lines[line].Length, (int)(horiz / _charWidth)));
            return GetLineStart(line) + column;
        }
    }
}
