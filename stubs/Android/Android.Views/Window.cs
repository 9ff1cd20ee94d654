// Stand-in for Android.Views.Window (Mono.Android): an activity's or dialog's window. It owns the decor view (a FrameLayout
// the size of the screen, attached from the start) with the content frame (id android.R.id.content) inside, and keeps the
// flags, colours, soft-input mode and attributes it is given; nothing is drawn.
//
// For the activity/dialog stand-ins (runtime part): create it with new Window(context); SetContentView(View) or
// SetContentView(int layoutResId) puts the content in; FindViewById searches the decor view; call Detach() when the
// activity is destroyed or the dialog dismissed (the views then get OnDetachedFromWindow), Attach() when shown again.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        /// <summary>The id of the content frame (android.R.id.content).</summary>
        public const int IdAndroidContent = Android.Resource.Id.Content;

        private readonly FrameLayout _decor;
        private readonly FrameLayout _content;
        private WindowManagerLayoutParams _attributes = new WindowManagerLayoutParams();

        public Window(Context context)
        {
            Context = context;
            Token = new WindowToken();
            var metrics = context?.Resources?.DisplayMetrics;
            ScreenWidth = metrics != null && metrics.WidthPixels > 0 ? metrics.WidthPixels : 1080;
            ScreenHeight = metrics != null && metrics.HeightPixels > 0 ? metrics.HeightPixels : 1920;
            _decor = new FrameLayout(context);
            _content = new FrameLayout(context) { Id = IdAndroidContent };
            _decor.AddView(_content, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            _decor.Layout(0, 0, ScreenWidth, ScreenHeight);
            _content.Layout(0, 0, ScreenWidth, ScreenHeight);
            Attach();
        }

        public Context Context { get; }

        /// <summary>
        /// Stand-in for the window callback's dispatchTouchEvent: the activity or dialog that owns the window, which a touch on
        /// the window reaches first (null: straight to the views).
        /// </summary>
        internal Func<MotionEvent, bool> DispatchTouch { get; set; }

        public View DecorView => _decor;

        /// <summary>Stand-in: the content frame (android.R.id.content) that holds what SetContentView put in.</summary>
        public ViewGroup ContentParent => _content;

        /// <summary>Stand-in: the view given to SetContentView (or inflated by it), or null.</summary>
        public View ContentView => _content.ChildCount > 0 ? _content.GetChildAt(0) : null;

        /// <summary>Stand-in: the window's token, handed out as View.WindowToken.</summary>
        public IBinder Token { get; }

        /// <summary>Stand-in: true between Attach and Detach (from creation on).</summary>
        public bool IsAttached => _decor.IsAttachedToWindow;

        /// <summary>Stand-in: the screen size the decor view has (from Resources.DisplayMetrics; 1080 x 1920 otherwise).</summary>
        public int ScreenWidth { get; }
        public int ScreenHeight { get; }

        public View CurrentFocus => _decor.FindFocus();

        public WindowManagerLayoutParams Attributes
        {
            get => _attributes;
            set => _attributes = value ?? new WindowManagerLayoutParams();
        }

        public SoftInput SoftInputMode => _attributes.SoftInputMode;

        public WindowManagerFlags Flags => _attributes.Flags;

        public Color StatusBarColor { get; private set; }

        public Color NavigationBarColor { get; private set; }

        public Drawable BackgroundDrawable { get; private set; }

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            _content.RemoveAllViews();
            if (view != null)
            {
                if (view.Parent is ViewGroup oldParent)
                    oldParent.RemoveView(view);
                _content.AddView(view, @params);
                view.Layout(0, 0, ScreenWidth, ScreenHeight);
            }
            _decor.ViewTreeObserver.DispatchOnGlobalLayout();
        }

        public void SetContentView(int layoutResID)
        {
            _content.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, _content, true);
            if (ContentView != null)
                ContentView.Layout(0, 0, ScreenWidth, ScreenHeight);
            _decor.ViewTreeObserver.DispatchOnGlobalLayout();
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            _content.AddView(view, @params);
            _decor.ViewTreeObserver.DispatchOnGlobalLayout();
        }

        public View FindViewById(int id) => _decor.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => _decor.FindViewById<T>(id);

        public void SetSoftInputMode(SoftInput mode) => _attributes.SoftInputMode = mode;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => _attributes.Flags = (_attributes.Flags & ~mask) | (flags & mask);

        public void AddFlags(WindowManagerFlags flags) => SetFlags(flags, flags);

        public void ClearFlags(WindowManagerFlags flags) => SetFlags(0, flags);

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        public void SetNavigationBarColor(Color color) => NavigationBarColor = color;

        public void SetLayout(int width, int height)
        {
            _attributes.Width = width;
            _attributes.Height = height;
        }

        public void SetGravity(GravityFlags gravity) => _attributes.Gravity = gravity;

        public void SetDimAmount(float amount) => _attributes.DimAmount = amount;

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Context?.GetDrawable(resId);

        /// <summary>The screen less the soft keyboard while it is shown for this window.</summary>
        public void GetVisibleDisplayFrame(Rect outRect)
        {
            var keyboard = InputMethodManager.IsShownFor(this) ? InputMethodManager.KeyboardHeight(ScreenHeight) : 0;
            outRect.Set(0, 0, ScreenWidth, ScreenHeight - keyboard);
        }

        /// <summary>Stand-in: the window is (again) on the screen; its views are attached.</summary>
        public void Attach() => _decor.DispatchAttachedToWindow(this);

        /// <summary>Stand-in: the window leaves the screen (activity destroyed, dialog dismissed); its views are detached.</summary>
        public void Detach()
        {
            InputMethodManager.HideFor(this);
            _decor.DispatchDetachedFromWindow();
        }

        private sealed class WindowToken : Binder
        {
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public float DimAmount { get; set; } = 1f;
        public float Alpha { get; set; } = 1f;
        public WindowManagerFlags Flags { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public GravityFlags Gravity { get; set; }
        public float ScreenBrightness { get; set; } = -1f;
    }
}
