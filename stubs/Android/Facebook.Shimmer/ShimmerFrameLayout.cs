// Stand-in for Facebook.Shimmer.ShimmerFrameLayout and Shimmer (Xamarin.Facebook.Shimmer.Android): a frame whose shimmer
// is started or stopped (IsShimmerStarted) with the settings a Shimmer builder made; nothing shimmers. No device input:
// the loader only shows.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Facebook.Shimmer
{
    /// <summary>
    /// A frame that only records shimmer state. SetShimmer keeps the built settings and starts at
    /// once when AutoStart is set. StartShimmer and StopShimmer flip IsShimmerStarted and report
    /// the change. ShowShimmer and HideShimmer also set IsShimmerVisible. Unlike Facebook's
    /// library, which draws and animates a gradient over its children, this stub draws nothing.
    /// </summary>
    public class ShimmerFrameLayout : FrameLayout
    {
        public ShimmerFrameLayout(Context context) : base(context)
        {
        }

        public ShimmerFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ShimmerFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ShimmerFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Shimmer Shimmer { get; private set; }

        public bool IsShimmerStarted { get; private set; }

        public bool IsShimmerVisible { get; private set; } = true;

        public ShimmerFrameLayout SetShimmer(Shimmer shimmer)
        {
            Shimmer = shimmer;
            if (shimmer != null && shimmer.AutoStart)
                StartShimmer();
            return this;
        }

        public void StartShimmer()
        {
            IsShimmerStarted = true;
            OnStateChanged(nameof(IsShimmerStarted));
        }

        public void StopShimmer()
        {
            IsShimmerStarted = false;
            OnStateChanged(nameof(IsShimmerStarted));
        }

        public void ShowShimmer(bool startShimmer)
        {
            IsShimmerVisible = true;
            if (startShimmer)
                StartShimmer();
        }

        public void HideShimmer()
        {
            StopShimmer();
            IsShimmerVisible = false;
        }
    }

    public class Shimmer : Java.Lang.Object
    {
        private Shimmer()
        {
        }

        public int Direction { get; private set; }
        public float Tilt { get; private set; } = 20f;
        public int BaseColor { get; private set; } = unchecked((int)0x4CFFFFFF);
        public int HighlightColor { get; private set; } = unchecked((int)0xFFFFFFFF);
        public float BaseAlpha { get; private set; } = 0.3f;
        public float HighlightAlpha { get; private set; } = 1f;
        public long AnimationDuration { get; private set; } = 1000;
        public bool AutoStart { get; private set; } = true;

        public abstract class Builder<T> : Java.Lang.Object where T : Builder<T>
        {
            private protected readonly Shimmer Settings = new Shimmer();

            protected abstract T This { get; }

            public T SetDirection(int direction)
            {
                Settings.Direction = direction;
                return This;
            }

            public T SetTilt(float tilt)
            {
                Settings.Tilt = tilt;
                return This;
            }

            public T SetBaseAlpha(float alpha)
            {
                Settings.BaseAlpha = alpha;
                return This;
            }

            public T SetHighlightAlpha(float alpha)
            {
                Settings.HighlightAlpha = alpha;
                return This;
            }

            public T SetDuration(long millis)
            {
                Settings.AnimationDuration = millis;
                return This;
            }

            public T SetAutoStart(bool status)
            {
                Settings.AutoStart = status;
                return This;
            }

            public Shimmer Build() => Settings.Copy();
        }

        public class ColorHighlightBuilder : Builder<ColorHighlightBuilder>
        {
            public ColorHighlightBuilder()
            {
            }

            protected override ColorHighlightBuilder This => this;

            public ColorHighlightBuilder SetBaseColor(int color)
            {
                Settings.BaseColor = color;
                return this;
            }

            public ColorHighlightBuilder SetHighlightColor(int color)
            {
                Settings.HighlightColor = color;
                return this;
            }
        }

        private Shimmer Copy() => new Shimmer
        {
            Direction = Direction,
            Tilt = Tilt,
            BaseColor = BaseColor,
            HighlightColor = HighlightColor,
            BaseAlpha = BaseAlpha,
            HighlightAlpha = HighlightAlpha,
            AnimationDuration = AnimationDuration,
            AutoStart = AutoStart,
        };
    }
}
