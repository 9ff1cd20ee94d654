// Stand-in for Android.Widget.ImageView and ImageButton (Mono.Android): keep the image they are given — a drawable resource
// id (SetImageResource, or android:src in the layout), a Bitmap (SetImageBitmap) or a Drawable (SetImageDrawable).
// Host-facing: ImageResourceId (0 when the image is not a resource), ImageBitmap, Drawable.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        private int _imageResourceId;
        private Drawable _drawable;
        private Bitmap _bitmap;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null)
                _imageResourceId = AttributeReader.ResourceId(context, attrs, "src", "drawable");
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Stand-in: the drawable resource shown (0 when the image came as a bitmap or drawable, or there is none).</summary>
        public int ImageResourceId => _imageResourceId;

        /// <summary>Stand-in: the bitmap shown, if the image came as one.</summary>
        public Bitmap ImageBitmap => _bitmap;

        /// <summary>The drawable shown; for a resource image it is loaded through Context.GetDrawable when first asked for.</summary>
        public Drawable Drawable
        {
            get
            {
                if (_drawable == null && _imageResourceId != 0)
                    _drawable = Context?.GetDrawable(_imageResourceId) ?? new Drawable(_imageResourceId);
                return _drawable;
            }
        }

        public ScaleType ScaleType { get; private set; } = ScaleType.FitCenter;

        public bool AdjustViewBounds { get; set; }

        public void SetScaleType(ScaleType scaleType) => ScaleType = scaleType;

        public virtual void SetImageResource(int resId)
        {
            _imageResourceId = resId;
            _drawable = null;
            _bitmap = null;
            OnStateChanged(nameof(ImageResourceId));
            OnStateChanged(nameof(Drawable));
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            _imageResourceId = 0;
            _bitmap = bm;
            _drawable = bm == null ? null : new BitmapDrawable(Resources, bm);
            OnStateChanged(nameof(ImageBitmap));
            OnStateChanged(nameof(Drawable));
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            _imageResourceId = drawable?.ResourceId ?? 0;
            _bitmap = (drawable as BitmapDrawable)?.Bitmap;
            _drawable = drawable;
            OnStateChanged(nameof(Drawable));
        }
    }

    public enum ScaleType
    {
        Matrix = 0,
        FitXy = 1,
        FitStart = 2,
        FitCenter = 3,
        FitEnd = 4,
        Center = 5,
        CenterCrop = 6,
        CenterInside = 7,
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private protected override void ApplyDefaultState()
        {
            Clickable = true;
            Focusable = true;
        }
    }
}
