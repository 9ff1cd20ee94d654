// Stand-in for Android.Graphics.Drawables (Mono.Android): drawables keep what they are given (colour, stroke, corner
// radii, layers, states, bitmap, bounds); nothing is drawn. Mutate() returns the drawable itself.
// For the resource stand-in (runtime part): a drawable resource can be handed out as new Drawable(resourceId) — or as a
// GradientDrawable for a <shape>, a ColorDrawable for a colour, a BitmapDrawable for an image.
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable()
        {
        }

        /// <summary>Stand-in: a drawable loaded from a resource; ResourceId tells which.</summary>
        public Drawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        /// <summary>Stand-in: the drawable resource this came from (0 if made in code).</summary>
        public int ResourceId { get; set; }

        public Rect Bounds { get; private set; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int MinimumWidth => IntrinsicWidth > 0 ? IntrinsicWidth : 0;
        public virtual int MinimumHeight => IntrinsicHeight > 0 ? IntrinsicHeight : 0;
        public virtual int Alpha { get; set; } = 255;
        public int[] State { get; private set; } = new int[0];

        public virtual Drawable Mutate() => this;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        public void SetBounds(Rect bounds) => SetBounds(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);

        public void CopyBounds(Rect bounds) => bounds.Set(Bounds);

        public Rect CopyBounds() => new Rect(Bounds);

        public virtual void Draw(Canvas canvas)
        {
        }

        public virtual bool SetState(int[] stateSet)
        {
            State = stateSet ?? new int[0];
            return true;
        }

        public void SetTint(int tintColor)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        /// <summary>Stand-in: the fill colour last given (as ARGB).</summary>
        public int FillColor { get; private set; }

        public ColorStateList FillColorStateList { get; private set; }
        public int StrokeWidth { get; private set; }
        public int StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }
        public float[] CornerRadii { get; private set; }
        public ShapeType Shape { get; set; }

        public void SetColor(int argb) => FillColor = argb;

        public void SetColor(ColorStateList colorStateList) => FillColorStateList = colorStateList;

        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetCornerRadii(float[] radii) => CornerRadii = radii;

        public void SetShape(ShapeType shape) => Shape = shape;

        public enum ShapeType
        {
            Rectangle = 0,
            Oval = 1,
            Line = 2,
            Ring = 3,
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public class LayerDrawable : Drawable
    {
        private readonly List<Drawable> _layers;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = new List<Drawable>(layers ?? new Drawable[0]);
        }

        public int NumberOfLayers => _layers.Count;

        public Drawable GetDrawable(int index) => _layers[index];
    }

    public class StateListDrawable : Drawable
    {
        private readonly List<KeyValuePair<int[], Drawable>> _states = new List<KeyValuePair<int[], Drawable>>();

        public StateListDrawable()
        {
        }

        public void AddState(int[] stateSet, Drawable drawable) => _states.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));

        /// <summary>Stand-in: the states and their drawables, in the order given.</summary>
        public IReadOnlyList<KeyValuePair<int[], Drawable>> States => _states.AsReadOnly();
    }

    public class TransitionDrawable : LayerDrawable
    {
        public TransitionDrawable(Drawable[] layers) : base(layers)
        {
        }

        /// <summary>Stand-in: true when the second layer shows (after StartTransition, or an odd number of ReverseTransition).</summary>
        public bool ShowsSecondLayer { get; private set; }

        public void StartTransition(int durationMillis) => ShowsSecondLayer = true;

        public void ReverseTransition(int duration) => ShowsSecondLayer = !ShowsSecondLayer;

        public void ResetTransition() => ShowsSecondLayer = false;
    }

    public abstract class Animatable2AnimationCallback : Java.Lang.Object
    {
        public virtual void OnAnimationStart(Drawable drawable)
        {
        }

        public virtual void OnAnimationEnd(Drawable drawable)
        {
        }
    }
}
