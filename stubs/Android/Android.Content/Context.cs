// Stand-in for Android.Content.Context and ContextWrapper (Mono.Android): the app's handle on the device — resources,
// system services, preferences, files, starting activities. The concrete context behind every application, activity and
// service is DeviceContext (DeviceContext.cs); ContextWrapper hands everything to its base context like Android does.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";
        public const string WindowService = "window";

        protected Context() { }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Resources Resources { get; }
        public abstract Resources.Theme Theme { get; }
        public abstract string PackageName { get; }
        public abstract PackageManager PackageManager { get; }
        public abstract ContentResolver ContentResolver { get; }
        public abstract Java.IO.File FilesDir { get; }
        public abstract Java.IO.File CacheDir { get; }
        public abstract Context ApplicationContext { get; }
        public abstract Looper MainLooper { get; }

        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);
        public abstract void StartActivity(Intent intent);
        public abstract ComponentName StartService(Intent service);
        public abstract bool StopService(Intent service);
        public abstract Context CreateConfigurationContext(Configuration overrideConfiguration);
        public abstract Permission CheckSelfPermission(string permission);

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Drawable GetDrawable(int id) => Resources.GetDrawable(id, Theme);

        public Graphics.Color GetColor(int id) => Resources.GetColor(id, Theme);
    }

    public class ContextWrapper : Context
    {
        private Context _base;
        private LayoutInflater _inflater;

        public ContextWrapper(Context @base)
        {
            _base = @base;
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context BaseContext => _base;

        protected virtual void AttachBaseContext(Context @base)
        {
            if (_base != null)
                throw new InvalidOperationException("Base context already set");
            _base = @base;
        }

        /// <summary>
        /// A wrapper with no base context throws InvalidOperationException in this stub, where
        /// Android's ContextWrapper fails with a NullPointerException.
        /// </summary>
        private Context Base => _base ?? throw new InvalidOperationException($"{GetType().Name} has no base context yet (it is not attached to the device).");

        public override Resources Resources => Base.Resources;
        public override Resources.Theme Theme => Base.Theme;
        public override string PackageName => Base.PackageName;
        public override PackageManager PackageManager => Base.PackageManager;
        public override ContentResolver ContentResolver => Base.ContentResolver;
        public override Java.IO.File FilesDir => Base.FilesDir;
        public override Java.IO.File CacheDir => Base.CacheDir;
        public override Context ApplicationContext => Base.ApplicationContext;
        public override Looper MainLooper => Base.MainLooper;

        /// <summary>The layout inflater of a wrapper inflates with the wrapper itself as the views' context.</summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            // In Android, ContextWrapper passes this name to its base context like any other name,
            // and it is ContextThemeWrapper that keeps an inflater of its own; in this stub every
            // wrapper does.
            if (name == LayoutInflaterService)
                return _inflater ??= new LayoutInflater(this);
            return Base.GetSystemService(name);
        }

        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Base.GetSharedPreferences(name, mode);
        public override void StartActivity(Intent intent) => Base.StartActivity(intent);
        public override ComponentName StartService(Intent service) => Base.StartService(service);
        public override bool StopService(Intent service) => Base.StopService(service);
        public override Context CreateConfigurationContext(Configuration overrideConfiguration) => Base.CreateConfigurationContext(overrideConfiguration);
        public override Permission CheckSelfPermission(string permission) => Base.CheckSelfPermission(permission);
    }
}
