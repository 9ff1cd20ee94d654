// Stand-in for Android.Graphics.Color (Mono.Android): an ARGB colour value; converts to and from Android's int form.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            _argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b)
        {
        }

        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a)
        {
        }

        public byte A => (byte)((_argb >> 24) & 0xff);
        public byte R => (byte)((_argb >> 16) & 0xff);
        public byte G => (byte)((_argb >> 8) & 0xff);
        public byte B => (byte)(_argb & 0xff);

        public int ToArgb() => _argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Cyan => new Color(unchecked((int)0xFF00FFFF));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color Magenta => new Color(unchecked((int)0xFFFF00FF));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static Color FromArgb(int argb) => new Color(argb);

        public static Color FromArgb(int alpha, int red, int green, int blue) => Argb(alpha, red, green, blue);

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xff;
        public static int GetRedComponent(int color) => (color >> 16) & 0xff;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;

        private static readonly Dictionary<string, int> Names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["black"] = unchecked((int)0xFF000000), ["darkgray"] = unchecked((int)0xFF444444), ["gray"] = unchecked((int)0xFF888888),
            ["lightgray"] = unchecked((int)0xFFCCCCCC), ["white"] = unchecked((int)0xFFFFFFFF), ["red"] = unchecked((int)0xFFFF0000),
            ["green"] = unchecked((int)0xFF00FF00), ["blue"] = unchecked((int)0xFF0000FF), ["yellow"] = unchecked((int)0xFFFFFF00),
            ["cyan"] = unchecked((int)0xFF00FFFF), ["magenta"] = unchecked((int)0xFFFF00FF), ["transparent"] = 0,
        };

        /// <summary>"#RRGGBB", "#AARRGGBB" (also "#RGB", "#ARGB" as resources write them) or a colour name.</summary>
        public static Color ParseColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString))
                throw new ArgumentException("Unknown color");
            // Android also accepts spellings such as "grey" and names such as "aqua" or "navy",
            // which throw here.
            if (colorString[0] != '#')
                return Names.TryGetValue(colorString, out var named) ? new Color(named) : throw new ArgumentException("Unknown color");
            var hex = colorString.Substring(1);
            // Android's parseColor rejects three- and four-digit forms, but here each digit is
            // doubled, so "#F80" becomes "FF8800" and parses as opaque orange.
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = new System.Text.StringBuilder();
                foreach (var c in hex)
                    expanded.Append(c).Append(c);
                hex = expanded.ToString();
            }
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value) || (hex.Length != 6 && hex.Length != 8))
                throw new ArgumentException("Unknown color");
            if (hex.Length == 6)
                value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static implicit operator int(Color color) => color._argb;

        public static explicit operator Color(int argb) => new Color(argb);

        public static bool operator ==(Color left, Color right) => left._argb == right._argb;

        public static bool operator !=(Color left, Color right) => left._argb != right._argb;

        public bool Equals(Color other) => _argb == other._argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => _argb;

        public override string ToString() => "#" + unchecked((uint)_argb).ToString("X8", CultureInfo.InvariantCulture);
    }
}
