// Stand-in for Android.OS.Looper (Mono.Android): the device's main thread, as a queue of work that the host runs.
//
// HOW A HOST DRIVES THE DEVICE (see also Android.App.StandInDevice, which gathers the rest):
//   * Work for the main thread (Handler.Post/PostDelayed, Activity.RunOnUiThread from another thread, View.Post, the
//     activity lifecycle, permission answers, posts to the SynchronizationContext) waits in Looper.MainLooper's queue.
//     Nothing runs by itself: the host runs it by calling
//         Looper.MainLooper.RunPending()            — runs all work that is due now (and what that work posts), returns how many ran;
//         Looper.MainLooper.RunFor(TimeSpan)        — keeps running the loop for a while, so delayed work falls due and runs;
//         Looper.MainLooper.WaitForWork(TimeSpan)   — blocks until some work is due (e.g. posted from a background task);
//         Looper.MainLooper.RunNow(Action)          — runs the host's own action on the main thread at once (e.g. typing into a view).
//     Whatever thread is inside one of these calls is the main thread while it is inside: Looper.MyLooper() is the main
//     looper there, Activity.RunOnUiThread runs at once, and SynchronizationContext.Current is the loop's context.
//     If a piece of work throws, the exception comes out of RunPending to the host (on a phone the app would crash);
//     the rest of the queue stays and runs at the next call.
//   * Looper.MainLooper.SynchronizationContext posts to this queue; the app's start-up (BaseApplication) hands it to
//     Xamarin.Essentials.MainThread.MainLoop, so MainThread.BeginInvokeOnMainThread lands here too.
//   * Looper.MainLooper.PendingCount tells how much work is waiting; the WorkPosted event tells a host that runs the loop
//     on a thread of its own that new work arrived.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private sealed class WorkItem
        {
            public long Due;
            public long Sequence;
            public Action Work;
            public object Token;
            public object Owner;
        }

        private static readonly Stopwatch Clock = Stopwatch.StartNew();

        private readonly object _lock = new object();
        private readonly List<WorkItem> _queue = new List<WorkItem>();
        private long _sequence;
        private int _loopThreadId = -1;
        private int _depth;

        private Looper()
        {
            SynchronizationContext = new LooperSynchronizationContext(this);
        }

        /// <summary>The looper of the device's main (UI) thread.</summary>
        public static Looper MainLooper { get; } = new Looper();

        /// <summary>The looper of the calling thread: the main looper while the thread runs the main loop, otherwise null.</summary>
        public static Looper MyLooper() => MainLooper.IsCurrentThread ? MainLooper : null;

        /// <summary>True while the calling thread runs this loop (RunPending, RunFor, RunNow).</summary>
        public bool IsCurrentThread
        {
            get
            {
                lock (_lock)
                    return _depth > 0 && _loopThreadId == System.Environment.CurrentManagedThreadId;
            }
        }

        /// <summary>Stand-in: posts to this loop; Send waits for the loop to run the work.</summary>
        public SynchronizationContext SynchronizationContext { get; }

        /// <summary>Stand-in: how many pieces of work wait in the queue (due or delayed).</summary>
        public int PendingCount
        {
            get
            {
                lock (_lock)
                    return _queue.Count;
            }
        }

        /// <summary>Stand-in: raised (on the posting thread) whenever work is posted.</summary>
        public event EventHandler WorkPosted;

        /// <summary>Stand-in: milliseconds since the device started, the clock of delayed work (SystemClock.uptimeMillis).</summary>
        public static long UptimeMillis => Clock.ElapsedMilliseconds;

        /// <summary>Stand-in: puts work on the queue, to run after the given delay. Returns true (the loop never quits).</summary>
        public bool Post(Action work, long delayMillis = 0, object token = null, object owner = null)
        {
            if (work == null)
                throw new ArgumentNullException(nameof(work));
            lock (_lock)
            {
                _queue.Add(new WorkItem
                {
                    Due = Clock.ElapsedMilliseconds + Math.Max(0, delayMillis),
                    Sequence = ++_sequence,
                    Work = work,
                    Token = token ?? work,
                    Owner = owner,
                });
                Monitor.PulseAll(_lock);
            }
            WorkPosted?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Stand-in: takes waiting work off the queue (by the token it was posted with; owner null = any owner).</summary>
        public void RemoveCallbacks(object token, object owner = null)
        {
            lock (_lock)
                _queue.RemoveAll(item => Equals(item.Token, token) && (owner == null || ReferenceEquals(item.Owner, owner)));
        }

        /// <summary>Stand-in: takes all waiting work of one owner (a Handler, a View) off the queue.</summary>
        public void RemoveCallbacksOf(object owner)
        {
            lock (_lock)
                _queue.RemoveAll(item => ReferenceEquals(item.Owner, owner));
        }

        /// <summary>Runs, on the calling thread, all work that is due now, including work it posts without delay. Returns how many ran.</summary>
        public int RunPending()
        {
            var count = 0;
            Enter(out var previousContext);
            try
            {
                while (TakeDue(out var item))
                {
                    count++;
                    if (count > 100000)
                        throw new InvalidOperationException("The main loop does not come to rest: work keeps posting work.");
                    item.Work();
                }
            }
            finally
            {
                Leave(previousContext);
            }
            return count;
        }

        /// <summary>Keeps running the loop for the given time, so that delayed work runs when it falls due. Returns how many ran.</summary>
        public int RunFor(TimeSpan duration)
        {
            var end = Clock.ElapsedMilliseconds + (long)duration.TotalMilliseconds;
            var count = RunPending();
            while (true)
            {
                var left = end - Clock.ElapsedMilliseconds;
                if (left <= 0)
                    break;
                if (WaitForWork(TimeSpan.FromMilliseconds(left)))
                    count += RunPending();
            }
            return count;
        }

        /// <summary>Blocks until some work is due or the time is up; true when work is due.</summary>
        public bool WaitForWork(TimeSpan timeout)
        {
            var end = Clock.ElapsedMilliseconds + (long)Math.Max(0, timeout.TotalMilliseconds);
            lock (_lock)
            {
                while (true)
                {
                    var now = Clock.ElapsedMilliseconds;
                    long nextDue = long.MaxValue;
                    foreach (var item in _queue)
                        nextDue = Math.Min(nextDue, item.Due);
                    if (nextDue <= now)
                        return true;
                    var left = end - now;
                    if (left <= 0)
                        return false;
                    Monitor.Wait(_lock, (int)Math.Min(left, Math.Min(nextDue - now, int.MaxValue)));
                }
            }
        }

        /// <summary>Runs the host's action at once on the calling thread, as the main thread (then returns; queued work stays queued).</summary>
        public void RunNow(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            Enter(out var previousContext);
            try
            {
                action();
            }
            finally
            {
                Leave(previousContext);
            }
        }

        private bool TakeDue(out WorkItem due)
        {
            lock (_lock)
            {
                due = null;
                var now = Clock.ElapsedMilliseconds;
                foreach (var item in _queue)
                {
                    if (item.Due > now)
                        continue;
                    if (due == null || item.Due < due.Due || (item.Due == due.Due && item.Sequence < due.Sequence))
                        due = item;
                }
                if (due != null)
                    _queue.Remove(due);
                return due != null;
            }
        }

        private void Enter(out SynchronizationContext previousContext)
        {
            lock (_lock)
            {
                var thread = System.Environment.CurrentManagedThreadId;
                if (_depth > 0 && _loopThreadId != thread)
                    throw new InvalidOperationException("The main loop already runs on another thread.");
                _loopThreadId = thread;
                _depth++;
            }
            previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
        }

        private void Leave(SynchronizationContext previousContext)
        {
            SynchronizationContext.SetSynchronizationContext(previousContext);
            lock (_lock)
                _depth--;
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception failure = null;
                    _looper.Post(() =>
                    {
                        try { d(state); }
                        catch (Exception e) { failure = e; }
                        finally { done.Set(); }
                    });
                    done.Wait();
                    if (failure != null)
                        throw new InvalidOperationException("Work sent to the main loop failed.", failure);
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
