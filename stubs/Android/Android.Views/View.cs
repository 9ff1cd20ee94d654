// Stand-in for Android.Views.View (Mono.Android): a view that holds its state and raises its events; nothing is drawn.
//
// HOW A HOST READS AND WORKS A VIEW (the person at the device):
//   * State: Id, Visibility (and IsShown, which also looks at the parents), Enabled, Clickable, Focusable, IsFocused,
//     ContentDescription, Tag, Parent, LayoutParameters, Background, Alpha; TextView.Text/Hint/Error,
//     CompoundButton.Checked, ImageView.ImageResourceId... Every state change raises PropertyChanged with the C# property name.
//   * Acting: Tap() / Tap(x, y) is what a finger does (through the window's activity or dialog and the view groups down to the view:
//     Touch event, then OnTouchEvent: focus and PerformClick when enabled and clickable; unhandled, the parents have it);
//     PerformClick() is the real API and calls the Click handlers as they are; setting TextView.Text types text
//     (BeforeTextChanged, TextChanged, AfterTextChanged follow); TextView.OnEditorAction(ImeAction) presses the keyboard's
//     action key; CompoundButton.Checked = ... ticks a box (CheckedChange follows); RequestFocus() moves the focus.
//   * Layout XML: the (Context, IAttributeSet) constructor reads android:id, android:visibility, android:enabled,
//     android:clickable, android:focusable, android:contentDescription (TextView adds text/hint, CompoundButton checked,
//     ImageView src) through IAttributeSet.GetAttributeValue(namespace, name); "@string/x", "@+id/x", "@drawable/x" are
//     resolved through Context.Resources.GetIdentifier and GetString.
//   * View.Post/PostDelayed put work on Android.OS.Looper.MainLooper (the host runs it with RunPending).
using System;
using System.ComponentModel;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Accessibility;
using Android.Views.Animations;
using Java.Lang;

namespace Android.Views
{
    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public class View : Java.Lang.Object, INotifyPropertyChanged
    {
        public const int NoId = -1;

        private static int _nextGeneratedId = 1;

        private Context _context;
        private int _id = NoId;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private bool _clickable;
        private bool _longClickable;
        private bool _focusable;
        private bool _focusableInTouchMode;
        private bool _focused;
        private ICharSequence _contentDescription;
        private Java.Lang.Object _tag;
        private ViewGroup.LayoutParams _layoutParams;
        private Drawable _background;
        private float _alpha = 1f;
        private float _rotation;
        private ImportantForAccessibility _importantForAccessibility;
        private IOnClickListener _onClickListener;
        private AccessibilityDelegate _accessibilityDelegate;
        private ViewTreeObserver _treeObserver;
        private Handler _handler;
        private int _measuredWidth;
        private int _measuredHeight;

        public View(Context context)
        {
            _context = context;
            ApplyDefaultState();
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        /// <summary>
        /// defStyleAttr and defStyleRes are ignored, so no style or theme value reaches the view as
        /// it would on Android.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            _context = context;
            ApplyDefaultState();
            if (attrs != null)
                ReadViewAttributes(attrs);
        }

        /// <summary>
        /// _context stays null, so Context and Resources are null on a view made through this
        /// constructor.
        /// </summary>
        protected View(IntPtr javaReference, JniHandleOwnership transfer)
        {
            ApplyDefaultState();
        }

        /// <summary>Sets the state a kind of view starts with (e.g. a Button is clickable), before the layout attributes are read.</summary>
        private protected virtual void ApplyDefaultState()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Adding a click handler makes the view clickable, as setOnClickListener does.</summary>
        public event EventHandler Click
        {
            add
            {
                _click += value;
                Clickable = true;
            }
            remove => _click -= value;
        }

        private EventHandler _click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;

        public Context Context => _context;

        public virtual Resources Resources => _context?.Resources;

        public int Id
        {
            get => _id;
            set => SetState(ref _id, value, nameof(Id));
        }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (SetState(ref _visibility, value, nameof(Visibility)))
                {
                    if (value != ViewStates.Visible && _focused)
                        ClearFocus();
                    (Parent as View)?.RequestLayout();
                }
            }
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => SetState(ref _enabled, value, nameof(Enabled));
        }

        public bool Clickable
        {
            get => _clickable;
            set => SetState(ref _clickable, value, nameof(Clickable));
        }

        public bool LongClickable
        {
            get => _longClickable;
            set => SetState(ref _longClickable, value, nameof(LongClickable));
        }

        public bool Focusable
        {
            get => _focusable;
            set => SetState(ref _focusable, value, nameof(Focusable));
        }

        public bool FocusableInTouchMode
        {
            get => _focusableInTouchMode;
            set
            {
                if (SetState(ref _focusableInTouchMode, value, nameof(FocusableInTouchMode)) && value)
                    Focusable = true;
            }
        }

        public bool IsFocused => _focused;

        public virtual bool HasFocus => _focused;

        public string ContentDescription
        {
            get => ContentDescriptionFormatted?.ToString();
            set => ContentDescriptionFormatted = value == null ? null : new Java.Lang.String(value);
        }

        public virtual ICharSequence ContentDescriptionFormatted
        {
            get => _contentDescription;
            set
            {
                if (Equals(_contentDescription?.ToString(), value?.ToString()))
                {
                    _contentDescription = value;
                    return;
                }
                _contentDescription = value;
                OnStateChanged(nameof(ContentDescription));
            }
        }

        public Java.Lang.Object Tag
        {
            get => _tag;
            set => SetState(ref _tag, value, nameof(Tag));
        }

        public virtual ImportantForAccessibility ImportantForAccessibility
        {
            get => _importantForAccessibility;
            set => SetState(ref _importantForAccessibility, value, nameof(ImportantForAccessibility));
        }

        public int AccessibilityTraversalBefore { get; set; } = NoId;

        public int AccessibilityTraversalAfter { get; set; } = NoId;

        public IViewParent Parent { get; private set; }

        /// <summary>The top of the tree this view is in (the window's decor view once attached).</summary>
        public View RootView
        {
            get
            {
                var view = this;
                while (view.Parent is View parent)
                    view = parent;
                return view;
            }
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            // A null value is stored and passed on, where Android throws NullPointerException.
            set
            {
                _layoutParams = value;
                RequestLayout();
            }
        }

        public Drawable Background
        {
            get => _background;
            set => SetState(ref _background, value, nameof(Background));
        }

        /// <summary>Stand-in: the drawable resource id given to SetBackgroundResource (0 if none).</summary>
        public int BackgroundResourceId { get; private set; }

        public float Alpha
        {
            get => _alpha;
            set => SetState(ref _alpha, value, nameof(Alpha));
        }

        public float Rotation
        {
            get => _rotation;
            set => SetState(ref _rotation, value, nameof(Rotation));
        }

        public float Elevation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Pressed { get; set; }
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public TextAlignment TextAlignment { get; set; } = TextAlignment.Gravity;
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public ViewOutlineProvider OutlineProvider { get; set; }
        public bool ClipToOutline { get; set; }
        public int MinimumHeight { get; set; }
        public int MinimumWidth { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }

        public int MeasuredWidth => _measuredWidth;
        public int MeasuredHeight => _measuredHeight;

        public bool IsAttachedToWindow { get; private set; }

        /// <summary>Stand-in: the window this view is attached to (null while detached).</summary>
        public Window AttachedWindow { get; private set; }

        /// <summary>The token of the window the view is in (the window's own); null while detached.</summary>
        public IBinder WindowToken => AttachedWindow?.Token;

        /// <summary>Visible, and every parent up to the window visible too.</summary>
        public bool IsShown
        {
            get
            {
                View view = this;
                while (view != null)
                {
                    if (view.Visibility != ViewStates.Visible)
                        return false;
                    if (view.Parent == null)
                        return view.IsAttachedToWindow;
                    view = view.Parent as View;
                }
                return false;
            }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                var root = RootView;
                // The observer belongs to whatever root the view has now and is never merged on
                // attach. Listeners added while the view stood alone stay with that old observer
                // once it is added under another root. Android merges a detached view's observer
                // into the window's.
                return root._treeObserver ?? (root._treeObserver = new ViewTreeObserver());
            }
        }

        /// <summary>Stand-in: the animation given to StartAnimation (nothing moves).</summary>
        public Android.Views.Animations.Animation Animation { get; private set; }

        /// <summary>
        /// The first id handed out is 2 and the count never wraps. Android starts at 1 and wraps
        /// back before reaching the resource id range.
        /// </summary>
        public static int GenerateViewId() => Interlocked.Increment(ref _nextGeneratedId);

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        public virtual void SetBackgroundColor(Color color)
        {
            BackgroundResourceId = 0;
            Background = new ColorDrawable(color);
        }

        public virtual void SetBackgroundResource(int resid)
        {
            // Background is left as it was. Android loads the drawable and makes it the
            // background.
            BackgroundResourceId = resid;
            OnStateChanged(nameof(BackgroundResourceId));
        }

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public void SetOnClickListener(IOnClickListener l)
        {
            _onClickListener = l;
            if (l != null)
                Clickable = true;
        }

        public void SetAccessibilityDelegate(AccessibilityDelegate accessibilityDelegate) => _accessibilityDelegate = accessibilityDelegate;

        public virtual void SendAccessibilityEvent(EventTypes eventType)
        {
            if (_accessibilityDelegate != null)
                _accessibilityDelegate.SendAccessibilityEvent(this, eventType);
        }

        public virtual void OnInitializeAccessibilityNodeInfo(AccessibilityNodeInfo info)
        {
            if (_accessibilityDelegate != null)
                _accessibilityDelegate.OnInitializeAccessibilityNodeInfo(this, info);
        }

        /// <summary>
        /// Does nothing here. Android sends an announcement accessibility event carrying the text.
        /// </summary>
        public void AnnounceForAccessibility(string text)
        {
        }

        // ---- clicks, touches, keys, focus --------------------------------------------------------------------------------

        /// <summary>Calls the click listener and the Click handlers, as Android's performClick does (it does not look at Enabled).</summary>
        public virtual bool PerformClick()
        {
            // The listener and the Click handlers are kept apart and both run. In Xamarin.Android
            // the Click event is itself the one click listener, so SetOnClickListener replaces the
            // handlers.
            var handled = false;
            if (_onClickListener != null)
            {
                _onClickListener.OnClick(this);
                handled = true;
            }
            if (_click != null)
            {
                _click(this, EventArgs.Empty);
                handled = true;
            }
            if (handled)
                SendAccessibilityEvent(EventTypes.ViewClicked);
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            var handler = LongClick;
            if (handler == null)
                return false;
            var args = new LongClickEventArgs(true);
            handler(this, args);
            return args.Handled;
        }

        /// <summary>Stand-in: what a person's tap does in the middle of the view (see Tap(x, y)).</summary>
        public bool Tap() => Tap(Width / 2f, Height / 2f);

        /// <summary>
        /// Stand-in: what a person's tap at (x, y) of the view does — a down and an up touch event, handed to the activity or
        /// dialog that owns the view's window (its DispatchTouchEvent), which passes them down the views to this one.
        /// </summary>
        public bool Tap(float x, float y)
        {
            var downTime = Looper.UptimeMillis;
            var down = MotionEvent.Obtain(downTime, downTime, MotionEventActions.Down, x, y, 0);
            var up = MotionEvent.Obtain(downTime, downTime + 50, MotionEventActions.Up, x, y, 0);
            down.Target = up.Target = this;
            var dispatch = AttachedWindow?.DispatchTouch ?? DispatchTouchEvent;
            var handled = dispatch(down);
            handled |= dispatch(up);
            return handled;
        }

        /// <summary>Stand-in: what a person's long press does.</summary>
        public bool LongPress()
        {
            if (!Enabled || !(LongClickable || LongClick != null))
                return false;
            return PerformLongClick();
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            var handler = Touch;
            if (handler != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                handler(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        /// <summary>On the up event of a tap an enabled, clickable view takes the focus (if it can in touch mode) and is clicked.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            var clickable = Clickable || LongClickable;
            if (!Enabled)
                return clickable;
            if (!clickable)
                return false;
            // Any up event clicks, whatever its coordinates and whether a down came first. Android
            // clicks only when the press began on the view, stayed inside it and did not turn into
            // a long press.
            if (e.Action == MotionEventActions.Up)
            {
                var tookFocus = FocusableInTouchMode && !_focused && RequestFocus();
                if (!tookFocus)
                    PerformClick();
            }
            return true;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            var handler = KeyPress;
            if (handler != null && Enabled)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                handler(this, args);
                if (args.Handled)
                    return true;
            }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        /// <summary>
        /// Returns false for every key. Android's onKeyDown presses an enabled clickable view on a
        /// confirm key such as Enter, and its onKeyUp clicks only a view pressed that way.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            // A lone up of Enter or the d-pad centre clicks here. A disabled view gives false,
            // where Android reports the key as handled.
            if ((keyCode == Keycode.Enter || keyCode == Keycode.DpadCenter) && Enabled && Clickable)
                return PerformClick();
            return false;
        }

        /// <summary>Takes the focus if the view is focusable, shown and enabled; the view that had it in this tree loses it.</summary>
        public bool RequestFocus()
        {
            // Touch mode is not consulted. A view that is focusable but not focusable in touch
            // mode still takes the focus, which Android refuses while in touch mode.
            if (!Focusable || Visibility != ViewStates.Visible || !Enabled)
                return false;
            if (_focused)
                return true;
            var root = RootView;
            var previous = root.FindFocus();
            if (previous != null && previous != this)
                previous.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public virtual void ClearFocus()
        {
            if (_focused)
                SetFocused(false);
        }

        /// <summary>The focused view in this view's subtree, or null.</summary>
        public virtual View FindFocus() => _focused ? this : null;

        private void SetFocused(bool focused)
        {
            _focused = focused;
            if (focused)
                Android.Views.InputMethods.InputMethodManager.LastFocused = this;
            OnFocusChanged(focused, FocusSearchDirection.Forward, null);
            OnStateChanged(nameof(IsFocused));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
            if (focused)
                SendAccessibilityEvent(EventTypes.ViewFocused);
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }

        // ---- finding views -----------------------------------------------------------------------------------------------

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewWithTag(Java.Lang.Object tag) => tag == null ? null : FindViewWithTagTraversal(tag);

        internal virtual View FindViewTraversal(int id) => _id == id ? this : null;

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag.Equals(_tag) || (_tag != null && _tag.Equals(tag)) ? this : null;

        // ---- main thread -------------------------------------------------------------------------------------------------

        private Handler MainHandler => _handler ?? (_handler = new Handler(Looper.MainLooper));

        public bool Post(Action action) => MainHandler.Post(action);

        public bool Post(IRunnable action) => MainHandler.Post(action);

        public bool PostDelayed(Action action, long delayMillis) => MainHandler.PostDelayed(action, delayMillis);

        public bool PostDelayed(IRunnable action, long delayMillis) => MainHandler.PostDelayed(action, delayMillis);

        public bool RemoveCallbacks(Action action)
        {
            MainHandler.RemoveCallbacks(action);
            return true;
        }

        public bool RemoveCallbacks(IRunnable action)
        {
            MainHandler.RemoveCallbacks(action);
            return true;
        }

        // ---- measure, layout, draw (plain bookkeeping: nothing is drawn) ------------------------------------------------

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            _measuredWidth = measuredWidth;
            _measuredHeight = measuredHeight;
        }

        public static int GetDefaultSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            // AtMost gives size back here. Android's getDefaultSize returns the spec's size for
            // both AtMost and Exactly and gives size only for Unspecified.
            return mode == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(measureSpec) : size;
        }

        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        public virtual void RequestLayout() => (Parent as View)?.RequestLayout();

        public void Invalidate()
        {
        }

        public virtual void Draw(Canvas canvas) => OnDraw(canvas);

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);

        /// <summary>The part of the window not covered by the soft keyboard, in window coordinates.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            // When detached, the root view's size stands in. Android falls back to the display
            // size.
            if (AttachedWindow != null)
                AttachedWindow.GetVisibleDisplayFrame(outRect);
            else
                outRect.Set(0, 0, RootView.Width, RootView.Height);
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.RunOn(this);
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        // ---- inflation and window attachment ---------------------------------------------------------------------------

        /// <summary>Called by the inflater when the view and its children are built.</summary>
        protected virtual void OnFinishInflate()
        {
        }

        /// <summary>Stand-in: lets the inflater (Android.Views.LayoutInflater) call the protected OnFinishInflate.</summary>
        public void DispatchFinishInflate() => OnFinishInflate();

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        internal virtual void DispatchAttachedToWindow(Window window)
        {
            if (IsAttachedToWindow)
                return;
            AttachedWindow = window;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
        }

        internal virtual void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow)
                return;
            // Focus is dropped silently, with no OnFocusChanged, FocusChange or PropertyChanged.
            // Android runs onFocusChanged and the focus-change listener when a focused view is
            // removed.
            if (_focused)
                _focused = false;
            OnDetachedFromWindow();
            IsAttachedToWindow = false;
            AttachedWindow = null;
        }

        internal void AssignParent(IViewParent parent) => Parent = parent;

        // ---- state and attributes --------------------------------------------------------------------------------------

        protected void OnStateChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private protected bool SetState<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value))
                return false;
            field = value;
            OnStateChanged(propertyName);
            return true;
        }

        private void ReadViewAttributes(IAttributeSet attrs)
        {
            var id = AttributeReader.ResourceId(_context, attrs, "id", "id");
            if (id != 0)
                _id = id;
            var visibility = AttributeReader.Raw(attrs, "visibility");
            if (visibility != null)
                _visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            _enabled = AttributeReader.Bool(_context, attrs, "enabled") ?? _enabled;
            _clickable = AttributeReader.Bool(_context, attrs, "clickable") ?? _clickable;
            _longClickable = AttributeReader.Bool(_context, attrs, "longClickable") ?? _longClickable;
            _focusable = AttributeReader.Bool(_context, attrs, "focusable") ?? _focusable;
            _focusableInTouchMode = AttributeReader.Bool(_context, attrs, "focusableInTouchMode") ?? _focusableInTouchMode;
            if (_focusableInTouchMode)
                _focusable = true;
            var description = AttributeReader.Text(_context, attrs, "contentDescription");
            if (description != null)
                _contentDescription = new Java.Lang.String(description);
            var background = AttributeReader.Raw(attrs, "background");
            // A "#" colour becomes a ColorDrawable. Any other value only records
            // BackgroundResourceId and leaves Background unset, where Android loads the drawable
            // or colour resource into Background.
            if (background != null && background.StartsWith("#", StringComparison.Ordinal))
                _background = new ColorDrawable(Color.ParseColor(background));
            else if (background != null)
                BackgroundResourceId = AttributeReader.ResourceId(_context, attrs, "background", "drawable");
            var alpha = AttributeReader.Raw(attrs, "alpha");
            if (alpha != null && float.TryParse(alpha, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var a))
                _alpha = a;
        }

        public override string ToString() => GetType().Name + (_id != NoId ? "#" + _id.ToString("x") : string.Empty);

        // ---- nested types ----------------------------------------------------------------------------------------------

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class AccessibilityDelegate : Java.Lang.Object
        {
            public virtual void OnInitializeAccessibilityNodeInfo(View host, AccessibilityNodeInfo info)
            {
            }

            /// <summary>
            /// This is empty, so SendAccessibilityEvent does nothing with or without a delegate. On
            /// Android both the default delegate and a view without one send the event.
            /// </summary>
            public virtual void SendAccessibilityEvent(View host, EventTypes eventType)
            {
            }
        }

        public static class MeasureSpec
        {
            private const int ModeMask = unchecked((int)0xC0000000);

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }
}
