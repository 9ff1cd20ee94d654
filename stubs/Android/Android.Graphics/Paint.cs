// Stand-in for Android.Graphics.Paint, Canvas, Typeface and TypefaceStyle (Mono.Android): drawing settings and a canvas
// that draws nothing. Text is measured as if every character were half the text size wide and the line one text size high.
using System;
using System.Collections.Generic;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Default = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static readonly Typeface DefaultBold = new Typeface("sans-serif", TypefaceStyle.Bold);
        public static readonly Typeface SansSerif = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static readonly Typeface Serif = new Typeface("serif", TypefaceStyle.Normal);
        public static readonly Typeface Monospace = new Typeface("monospace", TypefaceStyle.Normal);

        private Typeface(string familyName, TypefaceStyle style)
        {
            FamilyName = familyName;
            Style = style;
        }

        /// <summary>Stand-in: the font family (or font resource) name.</summary>
        public string FamilyName { get; }

        public TypefaceStyle Style { get; }

        public bool IsBold => (Style & TypefaceStyle.Bold) != 0;

        public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName ?? "sans-serif", style);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.FamilyName ?? "sans-serif", style);

        public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface("sans-serif", style);

        public override string ToString() => FamilyName + (Style != TypefaceStyle.Normal ? " " + Style : string.Empty);
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
            AntiAlias = (flags & PaintFlags.AntiAlias) != 0;
        }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public float TextSize { get; set; } = 12f;
        /// <summary>
        /// This is not tied to Flags after construction, so setting one leaves the other as it was,
        /// where Android reads and sets the anti-alias bit in the flags.
        /// </summary>
        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        /// <summary>
        /// This is kept apart from Color, where on Android the alpha is the colour's alpha byte, so
        /// setting one changes the other.
        /// </summary>
        public int Alpha { get; set; } = 255;
        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize / 2f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            var count = Math.Max(0, end - start);
            bounds.Set(0, -(int)Math.Round(TextSize), (int)Math.Round(count * TextSize / 2f), 0);
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public int Width => Bitmap?.Width ?? 0;
        public int Height => Bitmap?.Height ?? 0;

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawRect(Rect rect, Paint paint)
        {
        }

        public void DrawRect(RectF rect, Paint paint)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }

        public void DrawColor(Color color)
        {
        }

        /// <summary>
        /// Always returns 1, where Android returns the save count, which grows with each Save that
        /// has not been restored.
        /// </summary>
        public int Save() => 1;

        public void Restore()
        {
        }

        public void Translate(float dx, float dy)
        {
        }
    }
}
