// Stand-in for Android.App.Dialog (Mono.Android): a window over an activity, with a title and a content view. While shown
// it is listed in Dialog.Showing (StandInDevice.ShowingDialogs), topmost last; the person closes it with a button of its
// content, or with the back key (StandInDevice.PressBack: Cancel() when it is cancelable). Show/dismiss listeners run on the
// main loop after the change, as on Android. A dialog still showing when its activity is destroyed is dropped (leaked window).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> ShowingDialogs = new List<Dialog>();

        private Window _window;
        private IDialogInterfaceOnCancelListener _cancelListener;
        private IDialogInterfaceOnDismissListener _dismissListener;
        private bool _created;

        public Dialog(Context context) : this(context, 0) { }

        public Dialog(Context context, int themeResId)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
            ThemeResId = themeResId;
            OwnerActivity = context as Activity;
        }

        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context, 0)
        {
            IsCancelable = cancelable;
            _cancelListener = cancelListener;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Stand-in: the dialogs on screen, bottom to top.</summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (ShowingDialogs)
                    return ShowingDialogs.ToList();
            }
        }

        public Context Context { get; }

        public Activity OwnerActivity { get; set; }

        /// <summary>Stand-in: the theme (style) the dialog was made with.</summary>
        public int ThemeResId { get; }

        public Window Window => _window ??= new Window(Context) { DispatchTouch = DispatchTouchEvent };

        /// <summary>A touch on the dialog's window: its views have it.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.DecorView.DispatchTouchEvent(ev);

        public bool IsShowing { get; private set; }

        /// <summary>Stand-in: the title set with SetTitle.</summary>
        public string Title { get; private set; }

        /// <summary>Stand-in: false after SetCancelable(false) — the back key then leaves the dialog up.</summary>
        public bool IsCancelable { get; private set; } = true;

        /// <summary>Stand-in: the view given to (or inflated by) SetContentView.</summary>
        public View ContentView => _window?.ContentView;

        public event EventHandler ShowEvent;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetTitle(string title) => Title = title;

        public void SetTitle(Java.Lang.ICharSequence title) => Title = title?.ToString();

        public void SetTitle(int titleId) => Title = Context.Resources.GetString(titleId);

        public void SetCancelable(bool flag) => IsCancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel) { }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => _window?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            return view == null ? null : (T)view;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnStop() { }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            OnStart();
            IsShowing = true;
            _window?.Attach();
            lock (ShowingDialogs)
                ShowingDialogs.Add(this);
            Looper.MainLooper.Post(() => ShowEvent?.Invoke(this, EventArgs.Empty));
        }

        public virtual void Hide()
        {
            IsShowing = false;
            lock (ShowingDialogs)
                ShowingDialogs.Remove(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            lock (ShowingDialogs)
                ShowingDialogs.Remove(this);
            _window?.Detach();
            OnStop();
            Looper.MainLooper.Post(() =>
            {
                DismissEvent?.Invoke(this, EventArgs.Empty);
                _dismissListener?.OnDismiss(this);
            });
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            _cancelListener?.OnCancel(this);
            Dismiss();
        }

        public virtual void OnBackPressed()
        {
            if (IsCancelable)
                Cancel();
        }

        /// <summary>The activity is gone: its dialogs leave the screen without their listeners (Android logs a leaked window).</summary>
        internal static void ForgetDialogsOf(Activity activity)
        {
            List<Dialog> leaked;
            lock (ShowingDialogs)
            {
                leaked = ShowingDialogs.Where(d => d.OwnerActivity == activity || d.Context == activity).ToList();
                foreach (var dialog in leaked)
                    ShowingDialogs.Remove(dialog);
            }
            foreach (var dialog in leaked)
            {
                dialog.IsShowing = false;
                dialog._window?.Detach();
                Util.Log.Warn("WindowManager", $"Activity {activity.GetType().FullName} has leaked window of {dialog.GetType().Name} \"{dialog.Title}\"");
            }
        }
    }
}
