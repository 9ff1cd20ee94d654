// Stand-in for Android.Animation (Mono.Android): Animator, ValueAnimator, ObjectAnimator, AnimatorSet. Nothing is animated:
// Start() tells AnimationStart, runs to the end value at once (the update listeners hear the end value, an ObjectAnimator
// sets its target's property — e.g. a view's Alpha or Rotation — to it), and the end (AnimationEnd) comes in work posted
// to the main looper, so IsRunning stays true until the host runs the looper. Cancel() before that ends it at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Android.OS;
using Android.Runtime;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    public abstract class Animator : Java.Lang.Object
    {
        private bool _endPosted;

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;

        public virtual long Duration { get; protected set; } = 300;
        /// <summary>
        /// This stub stores the delay but never waits for it, unlike Android, where the animation
        /// begins only after the delay has passed.
        /// </summary>
        public virtual long StartDelay { get; set; }
        public ITimeInterpolator Interpolator { get; private set; }
        public bool IsStarted { get; private set; }
        public virtual bool IsRunning { get; private set; }
        public bool IsPaused { get; private set; }

        public virtual Animator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public virtual void SetInterpolator(ITimeInterpolator value) => Interpolator = value;

        public virtual void Start()
        {
            if (IsStarted)
                Cancel();
            IsStarted = true;
            IsRunning = true;
            IsPaused = false;
            AnimationStart?.Invoke(this, EventArgs.Empty);
            RunToEnd();
            _endPosted = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (_endPosted)
                    Finish();
            });
        }

        public virtual void Cancel()
        {
            if (!IsStarted)
                return;
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            Finish();
        }

        /// <summary>
        /// Before Start this stub does nothing, unlike Android, where end() on an animator that has
        /// not started starts it, sets the end values and notifies the start and end listeners.
        /// </summary>
        public virtual void End()
        {
            if (IsStarted)
                Finish();
        }

        public void Pause() => IsPaused = IsStarted;

        public void Resume() => IsPaused = false;

        /// <summary>Puts everything at the end value.</summary>
        private protected abstract void RunToEnd();

        private void Finish()
        {
            _endPosted = false;
            IsStarted = false;
            IsRunning = false;
            IsPaused = false;
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ValueAnimator : Animator
    {
        private readonly List<IAnimatorUpdateListener> _updateListeners = new List<IAnimatorUpdateListener>();
        private object[] _values = new object[0];

        public ValueAnimator()
        {
        }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        /// <summary>The current value: a boxed int (OfInt) or float (OfFloat); after Start, the end value.</summary>
        public object AnimatedValue { get; private set; }

        public float AnimatedFraction { get; private set; }

        public static ValueAnimator OfInt(params int[] values)
        {
            var animator = new ValueAnimator();
            animator.SetIntValues(values);
            return animator;
        }

        public static ValueAnimator OfFloat(params float[] values)
        {
            var animator = new ValueAnimator();
            animator.SetFloatValues(values);
            return animator;
        }

        public void SetIntValues(params int[] values) => SetValues(Array.ConvertAll(values ?? new int[0], v => (object)v));

        public void SetFloatValues(params float[] values) => SetValues(Array.ConvertAll(values ?? new float[0], v => (object)v));

        private void SetValues(object[] values)
        {
            _values = values;
            AnimatedValue = values.Length > 0 ? values[0] : null;
        }

        public new ValueAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }

        public void AddUpdateListener(IAnimatorUpdateListener listener) => _updateListeners.Add(listener);

        public void RemoveUpdateListener(IAnimatorUpdateListener listener) => _updateListeners.Remove(listener);

        public void RemoveAllUpdateListeners() => _updateListeners.Clear();

        private protected override void RunToEnd()
        {
            AnimatedFraction = 1f;
            AnimatedValue = _values.Length > 0 ? _values[_values.Length - 1] : null;
            ApplyValue(AnimatedValue);
            foreach (var listener in _updateListeners.ToArray())
                listener.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        private protected virtual void ApplyValue(object value)
        {
        }

        public interface IAnimatorUpdateListener : IJavaObject
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        private ObjectAnimator()
        {
        }

        public Java.Lang.Object Target { get; set; }

        public string PropertyName { get; set; }

        /// <summary>Animates a property of the target, by its Android name ("alpha", "rotation", "translationX", ...).</summary>
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            var animator = new ObjectAnimator { Target = target, PropertyName = propertyName };
            animator.SetFloatValues(values);
            return animator;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            var animator = new ObjectAnimator { Target = target, PropertyName = propertyName };
            animator.SetIntValues(values);
            return animator;
        }

        public new ObjectAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }

        private protected override void ApplyValue(object value)
        {
            if (Target == null || string.IsNullOrEmpty(PropertyName) || value == null)
                return;
            var name = char.ToUpperInvariant(PropertyName[0]) + PropertyName.Substring(1);
            var property = Target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            // As on a phone, a target without such a property is left alone (Android only logs it).
            if (property == null || !property.CanWrite)
                return;
            property.SetValue(Target, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
        }
    }

    public sealed class AnimatorSet : Animator
    {
        private readonly List<Animator> _children = new List<Animator>();
        private long? _duration;

        public AnimatorSet()
        {
        }

        public IList<Animator> ChildAnimations => _children.AsReadOnly();

        public override long Duration
        {
            get => _duration ?? -1;
            protected set => _duration = value;
        }

        public new AnimatorSet SetDuration(long duration)
        {
            base.SetDuration(duration);
            foreach (var child in _children)
                child.SetDuration(duration);
            return this;
        }

        public override void SetInterpolator(ITimeInterpolator value)
        {
            base.SetInterpolator(value);
            foreach (var child in _children)
                child.SetInterpolator(value);
        }

        public void PlayTogether(params Animator[] items)
        {
            foreach (var item in items)
            {
                if (_duration.HasValue)
                    item.SetDuration(_duration.Value);
                if (Interpolator != null)
                    item.SetInterpolator(Interpolator);
                _children.Add(item);
            }
        }

        /// <summary>
        /// Android plays these one after another; this stub treats them the same as PlayTogether,
        /// so the children start in list order and each posts its own end.
        /// </summary>
        public void PlaySequentially(params Animator[] items) => PlayTogether(items);

        public override void Cancel()
        {
            if (!IsStarted)
                return;
            foreach (var child in _children)
                child.Cancel();
            base.Cancel();
        }

        private protected override void RunToEnd()
        {
            foreach (var child in _children)
                child.Start();
        }
    }
}
