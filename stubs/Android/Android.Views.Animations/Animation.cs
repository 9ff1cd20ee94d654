// Stand-in for Android.Views.Animations (Mono.Android): view animations. Nothing moves: View.StartAnimation runs an
// animation to its end at once (AnimationStart, then AnimationEnd posted to the main looper). AnimationUtils.LoadAnimation
// gives an animation that keeps its resource id; its Duration is 0, since nothing is animated.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public AccelerateDecelerateInterpolator()
        {
        }

        public AccelerateDecelerateInterpolator(Context context, Android.Util.IAttributeSet attrs)
        {
        }

        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => input;
    }

    public class Animation : Java.Lang.Object
    {
        private bool _cancelled;

        public Animation()
        {
        }

        /// <summary>Stand-in: the anim resource the animation was loaded from (0 if built in code).</summary>
        public int ResourceId { get; internal set; }

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public bool FillBefore { get; set; } = true;
        public int RepeatCount { get; set; }
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        /// <summary>
        /// Never raised in this stub, whatever RepeatCount says, while Android raises it at each
        /// repeat.
        /// </summary>
        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        public void SetAnimationListener(IAnimationListener listener) => Listener = listener;

        private IAnimationListener Listener { get; set; }

        public void Start()
        {
            _cancelled = false;
            HasStarted = false;
            HasEnded = false;
        }

        public void Cancel()
        {
            if (HasStarted && !HasEnded)
                End();
            _cancelled = true;
        }

        public void Reset() => Start();

        internal void RunOn(View view)
        {
            Start();
            HasStarted = true;
            Listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (!_cancelled && !HasEnded)
                    End();
            });
        }

        private void End()
        {
            HasEnded = true;
            Listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The anim resource is not read, so Interpolator, StartOffset, RepeatCount and the fill
        /// flags keep their defaults, while Android fills them from the anim XML.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { ResourceId = id };

        public static long CurrentAnimationTimeMillis() => Looper.UptimeMillis;
    }
}
