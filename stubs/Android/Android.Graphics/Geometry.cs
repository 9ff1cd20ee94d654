// Stand-in for Android.Graphics.Rect, RectF, Point and Outline (Mono.Android): plain geometry values.
namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public Rect(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom)
        {
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        /// <summary>
        /// Integer division rounds a negative odd sum toward zero (-3 gives -1), where Android
        /// shifts right and gives -2.
        /// </summary>
        public int CenterX() => (Left + Right) / 2;
        public int CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Set(Rect src) => Set(src.Left, src.Top, src.Right, src.Bottom);

        public void SetEmpty() => Set(0, 0, 0, 0);

        public void Offset(int dx, int dy) => Set(Left + dx, Top + dy, Right + dx, Bottom + dy);

        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;

        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }

    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Set(left, top, right, bottom);
        }

        public RectF(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom)
        {
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float Width() => Right - Left;
        public float Height() => Bottom - Top;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }

    public sealed class Outline : Java.Lang.Object
    {
        public Rect Rect { get; } = new Rect();
        public float Radius { get; private set; }
        public float Alpha { get; set; } = 1f;

        public void SetRect(Rect rect) => SetRoundRect(rect, 0f);

        public void SetRect(int left, int top, int right, int bottom) => SetRoundRect(left, top, right, bottom, 0f);

        public void SetRoundRect(Rect rect, float radius) => SetRoundRect(rect.Left, rect.Top, rect.Right, rect.Bottom, radius);

        public void SetRoundRect(int left, int top, int right, int bottom, float radius)
        {
            // There is no check for an empty rect here, where Android's Outline empties itself
            // when left >= right or top >= bottom; this stub keeps the given coordinates and
            // radius.
            Rect.Set(left, top, right, bottom);
            Radius = radius;
        }

        public void SetEmpty() => SetRoundRect(0, 0, 0, 0, 0f);
    }
}
