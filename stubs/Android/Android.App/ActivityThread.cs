// Stand-in for Android's activity manager and ActivityThread (not public in Mono.Android): keeps the activity stack and moves
// activities through their lifecycle on the main loop, in Android's order — starting B from A: A.OnPause, B.OnCreate,
// B.OnStart, B.OnResume, A.OnStop (A.OnDestroy if A is finishing); finishing B: B.OnPause, [A.OnRestart, A.OnStart,]
// A.OnActivityResult (if A asked for a result), A.OnResume, B.OnStop, B.OnDestroy. Starting and finishing are asynchronous as
// on Android: they are queued on Looper.MainLooper and happen when the host runs the loop.
// An intent that names no activity class of the app is for another app: it is recorded (StandInDevice.SentIntents).
// The process lifecycle (AndroidX ProcessLifecycleOwner) follows the started and resumed activities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;

namespace Android.App
{
    internal static class ActivityThread
    {
        private const string Tag = "ActivityManager";
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Intent> Sent = new List<Intent>();
        private static readonly Dictionary<Activity, List<(int RequestCode, Result Code, Intent Data)>> PendingResults = new Dictionary<Activity, List<(int, Result, Intent)>>();
        private static int _started;
        private static int _resumed;

        public static event EventHandler<Intent> IntentSent;

        /// <summary>Tells the process lifecycle (AndroidX.Lifecycle.ProcessLifecycleOwner) that the app came to or left the front.</summary>
        public static event Action<bool> ProcessStartedChanged;
        public static event Action<bool> ProcessResumedChanged;

        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (Stack)
                    return Stack.ToList();
            }
        }

        public static Activity Top
        {
            get
            {
                lock (Stack)
                    return Stack.LastOrDefault();
            }
        }

        public static IReadOnlyList<Intent> SentIntents
        {
            get
            {
                lock (Sent)
                    return Sent.ToList();
            }
        }

        public static bool HasStartedActivities => _started > 0;

        // ---- requests (any thread) ---------------------------------------------------------------------------------------

        public static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            var type = intent.ComponentType;
            // Any intent that names no activity class of this app is recorded as sent here, even
            // when nothing could handle it. On Android, an implicit intent that no installed
            // activity resolves makes startActivity throw ActivityNotFoundException. One whose
            // intent filter matches an activity of this app starts that activity.
            if (type == null)
            {
                lock (Sent)
                    Sent.Add(intent);
                Log.Info(Tag, "Sent to another app: " + intent);
                IntentSent?.Invoke(caller, intent);
                return;
            }
            // Any non-abstract Activity subclass counts as declared here. Android throws
            // ActivityNotFoundException for an explicit activity that the manifest does not
            // declare, whatever its class.
            if (!typeof(Activity).IsAssignableFrom(type) || type.IsAbstract)
                throw new ActivityNotFoundException($"Unable to find explicit activity class {type.FullName}; have you declared this activity in your AndroidManifest.xml?");
            Looper.MainLooper.Post(() => Launch(type, new Intent(intent), caller, requestCode));
        }

        public static void Finish(Activity activity) => Looper.MainLooper.Post(() => FinishNow(activity));

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var asked = (string[])permissions.Clone();
            Looper.MainLooper.Post(() =>
            {
                if (activity.IsDestroyed)
                    return;
                // The system's prompt covers the screen: the activity pauses, the person answers, the activity resumes.
                var wasResumed = activity.LifecycleState == ActivityLifecycleState.Resumed;
                if (wasResumed)
                    Pause(activity);
                var results = PermissionState.Request(asked);
                Log.Info(Tag, "Permission request " + string.Join(", ", asked) + ": " + string.Join(", ", results));
                activity.OnRequestPermissionsResult(requestCode, asked, results);
                if (wasResumed && !activity.IsFinishing && activity.LifecycleState == ActivityLifecycleState.Paused && Top == activity)
                    Resume(activity);
            });
        }

        // ---- transitions (main loop) -------------------------------------------------------------------------------------

        private static void Launch(Type type, Intent intent, Activity caller, int requestCode)
        {
            if (caller != null && caller.IsDestroyed && requestCode >= 0)
                caller = null;

            var flags = intent.Flags;
            if ((flags & ActivityFlags.NewTask) != 0 && (flags & ActivityFlags.ClearTask) != 0)
                foreach (var old in Activities)
                    old.MarkFinishing();
            else if ((flags & ActivityFlags.ClearTop) != 0)
            {
                var list = Activities;
                var index = list.ToList().FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (index >= 0)
                    for (var i = index; i < list.Count; i++)
                        list[i].MarkFinishing();
            }

            var top = Top;
            if (top != null && top.LifecycleState == ActivityLifecycleState.Resumed)
                Pause(top);

            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var activity = (Activity)Activator.CreateInstance(type, true);
            var themeId = attribute?.Theme == null ? 0 : Content.Res.Resources.ForDevice.GetIdentifier(attribute.Theme, "style", AppPackage.PackageName);
            activity.Attach(new DeviceContext(), Application.Current, intent, requestCode >= 0 ? caller : null, requestCode, themeId);
            if (attribute?.Label != null)
                activity.Title = attribute.Label;
            lock (Stack)
                Stack.Add(activity);
            Log.Info(Tag, "START " + intent);

            Create(activity);
            if (!activity.IsFinishing)
            {
                Start(activity);
                activity.CallOnPostCreate(null);
                if (!activity.IsFinishing)
                    Resume(activity);
            }

            // What is now covered stops; what was finishing goes.
            foreach (var below in Activities.Where(a => a != activity))
            {
                if (below.LifecycleState == ActivityLifecycleState.Resumed)
                    Pause(below);
                if (below.IsFinishing)
                    FinishNow(below);
                else if (below.LifecycleState == ActivityLifecycleState.Paused)
                    Stop(below, saveState: true);
            }
            if (activity.IsFinishing)
                FinishNow(activity);
        }

        private static void FinishNow(Activity activity)
        {
            if (activity.IsDestroyed)
                return;
            activity.MarkFinishing();
            bool wasTop;
            lock (Stack)
                wasTop = Stack.LastOrDefault() == activity;
            if (activity.LifecycleState == ActivityLifecycleState.Resumed)
                Pause(activity);
            lock (Stack)
                Stack.Remove(activity);

            if (activity.ResultTo != null && activity.RequestCode >= 0 && !activity.ResultTo.IsDestroyed)
            {
                lock (PendingResults)
                {
                    if (!PendingResults.TryGetValue(activity.ResultTo, out var results))
                        PendingResults[activity.ResultTo] = results = new List<(int, Result, Intent)>();
                    results.Add((activity.RequestCode, activity.ResultCode, activity.ResultData));
                }
            }

            if (wasTop)
            {
                var next = Top;
                if (next != null && !next.IsFinishing)
                {
                    if (next.LifecycleState == ActivityLifecycleState.Stopped)
                        Restart(next);
                    Resume(next);
                }
            }

            // An activity finished inside OnCreate never started, so it does not stop either.
            if (activity.LifecycleState == ActivityLifecycleState.Paused || activity.LifecycleState == ActivityLifecycleState.Started)
                Stop(activity, saveState: false);
            Destroy(activity);
        }

        private static void Create(Activity activity)
        {
            activity.CallOnCreate(null);
            activity.LifecycleState = ActivityLifecycleState.Created;
        }

        private static void Start(Activity activity)
        {
            activity.CallOnStart();
            activity.LifecycleState = ActivityLifecycleState.Started;
            if (++_started == 1)
                ProcessStartedChanged?.Invoke(true);
        }

        internal static void Resume(Activity activity)
        {
            List<(int RequestCode, Result Code, Intent Data)> results = null;
            lock (PendingResults)
            {
                if (PendingResults.TryGetValue(activity, out results))
                    PendingResults.Remove(activity);
            }
            if (results != null)
                foreach (var result in results)
                    activity.CallOnActivityResult(result.RequestCode, result.Code, result.Data);
            if (activity.IsFinishing)
                return;
            activity.CallOnResume();
            activity.LifecycleState = ActivityLifecycleState.Resumed;
            activity.CallOnPostResume();
            activity.CallOnWindowFocusChanged(true);
            if (++_resumed == 1)
                ProcessResumedChanged?.Invoke(true);
        }

        internal static void Pause(Activity activity)
        {
            activity.CallOnWindowFocusChanged(false);
            activity.CallOnPause();
            activity.LifecycleState = ActivityLifecycleState.Paused;
            if (--_resumed == 0)
                ProcessResumedChanged?.Invoke(false);
        }

        internal static void Stop(Activity activity, bool saveState)
        {
            activity.CallOnStop();
            activity.LifecycleState = ActivityLifecycleState.Stopped;
            if (saveState && !activity.IsFinishing)
                activity.CallOnSaveInstanceState(new Bundle());
            if (--_started == 0)
                ProcessStartedChanged?.Invoke(false);
        }

        internal static void Restart(Activity activity)
        {
            activity.CallOnRestart();
            Start(activity);
        }

        private static void Destroy(Activity activity)
        {
            activity.CallOnDestroy();
            activity.LifecycleState = ActivityLifecycleState.Destroyed;
            lock (PendingResults)
                PendingResults.Remove(activity);
            Dialog.ForgetDialogsOf(activity);
            activity.DetachWindow();
            Log.Info(Tag, "DESTROY " + activity.GetType().FullName);
        }
    }
}
