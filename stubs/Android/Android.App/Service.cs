// Stand-in for Android.App.Service, StartCommandResult and StartCommandFlags (Mono.Android): a component without a screen.
// Context.StartService(intent) creates the service named by the intent once (OnCreate) and hands it each start
// (OnStartCommand) on the main loop; StopSelf / Context.StopService destroy it (OnDestroy). See ServiceThread.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public abstract class Service : ContextWrapper
    {
        protected Service() : base(null) { }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application { get; private set; }

        internal int LastStartId { get; set; }

        internal void AttachToDevice(Context baseContext, Application application)
        {
            AttachBaseContext(baseContext);
            Application = application;
        }

        public virtual void OnCreate() { }

        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
            => StartCommandResult.Sticky;

        public virtual void OnDestroy() { }

        public abstract IBinder OnBind(Intent intent);

        public void StopSelf() => ServiceThread.Stop(this, -1);

        public void StopSelf(int startId) => ServiceThread.Stop(this, startId);

        public bool StopSelfResult(int startId) => ServiceThread.Stop(this, startId);
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }
}
