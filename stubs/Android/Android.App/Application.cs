// Stand-in for Android.App.Application (Mono.Android): the app's process-wide object. The device (StandInDevice.Start) makes
// the app's Application subclass, attaches its base context and calls OnCreate before the first activity; the activity
// stand-in reports every activity's lifecycle to the callbacks registered here (from inside base.OnCreate, base.OnResume, ...,
// as Android does).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        /// <summary>
        /// Context is null here until AttachToDevice. In Xamarin.Android the runtime sets it when
        /// the process starts.
        /// </summary>
        private static Application _current;
        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() : base(null) { }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The running app's application context (null before the device has started the app).</summary>
        public static Context Context => _current;

        /// <summary>Stand-in: the running Application instance.</summary>
        internal static Application Current => _current;

        public virtual void OnCreate() { }

        public virtual void OnTerminate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            lock (_callbacks)
                _callbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
                _callbacks.Remove(callback);
        }

        /// <summary>Stand-in: the device makes this the running app and gives it its base context.</summary>
        internal void AttachToDevice(Context baseContext)
        {
            _current = this;
            AttachBaseContext(baseContext);
        }

        internal static void Forget(Application application)
        {
            if (_current == application)
                _current = null;
        }

        private void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_callbacks)
                callbacks = _callbacks.ToArray();
            foreach (var callback in callbacks)
                call(callback);
        }

        internal void DispatchActivityCreated(Activity activity, Bundle savedInstanceState) => Dispatch(c => c.OnActivityCreated(activity, savedInstanceState));
        internal void DispatchActivityStarted(Activity activity) => Dispatch(c => c.OnActivityStarted(activity));
        internal void DispatchActivityResumed(Activity activity) => Dispatch(c => c.OnActivityResumed(activity));
        internal void DispatchActivityPaused(Activity activity) => Dispatch(c => c.OnActivityPaused(activity));
        internal void DispatchActivityStopped(Activity activity) => Dispatch(c => c.OnActivityStopped(activity));
        internal void DispatchActivitySaveInstanceState(Activity activity, Bundle outState) => Dispatch(c => c.OnActivitySaveInstanceState(activity, outState));
        internal void DispatchActivityDestroyed(Activity activity) => Dispatch(c => c.OnActivityDestroyed(activity));

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }
}
