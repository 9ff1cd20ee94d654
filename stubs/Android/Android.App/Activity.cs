// Stand-in for Android.App.Activity (Mono.Android): one screen of the app, with Android's lifecycle. Activities are made and
// driven by the device's activity manager (ActivityThread.cs), never with new: StartActivity(intent) creates the activity the
// intent names, attaches its base context, Application and Intent, and runs OnCreate/OnStart/OnResume (pausing and stopping
// the one below; Finish() pauses, stops and destroys). Each base On... reports to the Application's lifecycle callbacks.
// The content view lives in the activity's Window (Android.Views.Window, views part): SetContentView puts it there and
// FindViewById searches it.
//
// HOW A HOST DRIVES THE DEVICE — all through Android.App.StandInDevice (and Looper.MainLooper, see Android.OS/Looper.cs):
//   StandInDevice.Start(appAssembly)      makes the Application (AndroidManifest.xml / [Application]), runs its OnCreate and
//                                         queues the launcher activity (MAIN/LAUNCHER in the manifest / [Activity(MainLauncher=true)]);
//   Looper.MainLooper.RunPending()        runs what is queued (activity starts and finishes, posted work) — call it after each action;
//   StandInDevice.ResumedActivity         the screen the person sees; .ContentView is its view tree (Window.DecorView the whole window);
//   StandInDevice.Activities              the activity stack, bottom to top;
//   StandInDevice.ShowingDialogs          dialogs on screen (Dialog.Title, AlertDialog.Message / Buttons, PressButton(...));
//   StandInDevice.SentIntents / IntentSent   intents for other apps (browser, store, settings), recorded, not handled;
//   StandInDevice.PressBack()             the back key (cancels a cancelable dialog, else Activity.OnBackPressed);
//   StandInDevice.MoveToBackground() / MoveToForeground()   the home key and coming back (ProcessLifecycleOwner ON_STOP / ON_START);
//   StandInDevice.PermissionAnswer        what the person answers to permission prompts (Granted by default).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.App
{
    /// <summary>Stand-in: where an activity is in its lifecycle.</summary>
    public enum ActivityLifecycleState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    public class Activity : ContextWrapper
    {
        private Window _window;
        private Resources.Theme _theme;
        private bool _calledBase;
        private LayoutInflater _inflater;

        public Activity() : base(null) { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application { get; private set; }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed => LifecycleState == ActivityLifecycleState.Destroyed;

        /// <summary>Stand-in: where the activity is in its lifecycle.</summary>
        public ActivityLifecycleState LifecycleState { get; internal set; }

        /// <summary>Stand-in: the view given to (or inflated by) SetContentView; the whole window is Window.DecorView.</summary>
        public View ContentView => _window?.ContentView;

        /// <summary>Stand-in: the enter/exit animations of the last OverridePendingTransition (0 = none).</summary>
        public int PendingEnterAnimation { get; private set; }
        public int PendingExitAnimation { get; private set; }

        /// <summary>Stand-in: the result set with SetResult, handed to the caller of StartActivityForResult when this finishes.</summary>
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }

        internal Activity ResultTo { get; private set; }
        internal int RequestCode { get; private set; } = -1;
        internal int ThemeResId { get; private set; }

        public Window Window => _window ??= new Window(this) { DispatchTouch = DispatchTouchEvent };

        public LayoutInflater LayoutInflater => (LayoutInflater)GetSystemService(LayoutInflaterService);

        public string Title { get; set; }

        public void SetTitle(int titleId) => Title = Resources.GetString(titleId);

        public override Resources.Theme Theme
        {
            get
            {
                if (_theme == null)
                {
                    _theme = Resources.NewTheme();
                    _theme.SetTo(base.Theme);
                    _theme.ApplyStyle(ThemeResId, true);
                }
                return _theme;
            }
        }

        public void SetTheme(int resid)
        {
            ThemeResId = resid;
            _theme = null;
        }

        /// <summary>An activity's inflater makes views with the activity as their context.</summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
                return _inflater ??= LayoutInflater.From(BaseContext).CloneInContext(this);
            return base.GetSystemService(name);
        }

        // ---- attached by the device ----------------------------------------------------------------------------------------

        internal void Attach(Context baseContext, Application application, Intent intent, Activity resultTo, int requestCode, int themeResId)
        {
            AttachBaseContext(baseContext);
            Application = application;
            Intent = intent;
            ResultTo = resultTo;
            RequestCode = requestCode;
            ThemeResId = themeResId;
            if (Title == null)
                Title = AppPackage.Label;
        }

        internal void MarkFinishing() => IsFinishing = true;

        // ---- lifecycle (each base method tells the Application's callbacks, as Android does) --------------------------------

        internal void PerformCallingBase(string name, Action call)
        {
            _calledBase = false;
            call();
            if (!_calledBase)
                throw new InvalidOperationException($"Activity {GetType().FullName} did not call through to base.{name}()");
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            _calledBase = true;
            Application?.DispatchActivityCreated(this, savedInstanceState);
        }

        protected virtual void OnPostCreate(Bundle savedInstanceState) => _calledBase = true;

        protected virtual void OnStart()
        {
            _calledBase = true;
            Application?.DispatchActivityStarted(this);
        }

        protected virtual void OnRestart() => _calledBase = true;

        protected virtual void OnResume()
        {
            _calledBase = true;
            Application?.DispatchActivityResumed(this);
        }

        protected virtual void OnPostResume() => _calledBase = true;

        protected virtual void OnPause()
        {
            _calledBase = true;
            Application?.DispatchActivityPaused(this);
        }

        protected virtual void OnStop()
        {
            _calledBase = true;
            Application?.DispatchActivityStopped(this);
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
            Application?.DispatchActivitySaveInstanceState(this, outState);
        }

        protected virtual void OnDestroy()
        {
            _calledBase = true;
            Application?.DispatchActivityDestroyed(this);
        }

        protected virtual void OnNewIntent(Intent intent) { }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        /// <summary>Called for each touch down and key press that reaches the activity, before the views have it.</summary>
        public virtual void OnUserInteraction() { }

        /// <summary>A touch on the activity's window: the person interacted, then the views have it.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
                OnUserInteraction();
            return Window.DecorView.DispatchTouchEvent(ev);
        }

        /// <summary>A key on the activity's window: the person interacted, then the views have it.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.Action == KeyEventActions.Down)
                OnUserInteraction();
            return Window.DecorView.DispatchKeyEvent(e);
        }

        internal void CallOnCreate(Bundle state) => PerformCallingBase(nameof(OnCreate), () => OnCreate(state));
        internal void CallOnPostCreate(Bundle state) => OnPostCreate(state);
        internal void CallOnStart() => PerformCallingBase(nameof(OnStart), OnStart);
        internal void CallOnRestart() => PerformCallingBase(nameof(OnRestart), OnRestart);
        internal void CallOnResume() => PerformCallingBase(nameof(OnResume), OnResume);
        internal void CallOnPostResume() => OnPostResume();
        internal void CallOnPause() => PerformCallingBase(nameof(OnPause), OnPause);
        internal void CallOnStop() => PerformCallingBase(nameof(OnStop), OnStop);
        internal void CallOnSaveInstanceState(Bundle state) => OnSaveInstanceState(state);
        internal void CallOnDestroy() => PerformCallingBase(nameof(OnDestroy), OnDestroy);
        internal void CallOnNewIntent(Intent intent) => OnNewIntent(intent);
        internal void CallOnActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void CallOnWindowFocusChanged(bool hasFocus) => OnWindowFocusChanged(hasFocus);

        internal void DetachWindow() => _window?.Detach();

        // ---- what the app calls ----------------------------------------------------------------------------------------------

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, this, -1);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(intent, this, requestCode);

        public void SetResult([GeneratedEnum] Result resultCode) => SetResult(resultCode, null);

        public void SetResult([GeneratedEnum] Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            PendingEnterAnimation = enterAnim;
            PendingExitAnimation = exitAnim;
        }

        /// <summary>Runs at once on the main thread, else posts to the main loop.</summary>
        public void RunOnUiThread(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        public void RunOnUiThread(IRunnable action) => RunOnUiThread(action.Run);

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);

        public virtual View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            return view == null ? null : (T)view;
        }

        public void RequestPermissions(string[] permissions, int requestCode) => ActivityThread.RequestPermissions(this, permissions, requestCode);

        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;
    }
}
