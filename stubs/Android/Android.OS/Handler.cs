// Stand-in for Android.OS.Handler (Mono.Android): posts work to a Looper's queue (see Looper.cs for how the host runs it).
using System;
using Java.Lang;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }

        public Handler(Looper looper)
        {
            Looper = looper ?? throw new ArgumentNullException(nameof(looper));
        }

        public Looper Looper { get; }

        public bool Post(Action action) => Looper.Post(action, 0, action, this);

        public bool Post(IRunnable r) => Looper.Post(() => r.Run(), 0, r, this);

        public bool PostDelayed(Action action, long delayMillis) => Looper.Post(action, delayMillis, action, this);

        public bool PostDelayed(IRunnable r, long delayMillis) => Looper.Post(() => r.Run(), delayMillis, r, this);

        public void RemoveCallbacks(Action action) => Looper.RemoveCallbacks(action, this);

        public void RemoveCallbacks(IRunnable r) => Looper.RemoveCallbacks(r, this);

        /// <summary>
        /// The token is ignored and all of this handler's work is removed, where Android removes
        /// only the work posted with that token unless the token is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => Looper.RemoveCallbacksOf(this);
    }
}
