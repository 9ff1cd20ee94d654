// Stand-in (no Mono.Android counterpart): the device as a host program sees and works it — start the app, look at the screen,
// act as the person holding the phone. Everything the app does in reply is queued on the main loop: after each action the
// host runs it with Looper.MainLooper.RunPending() (or RunFor(time), for delayed work). See Android.OS/Looper.cs.
//
//   Start(appAssembly)       installs and starts the app: reads its AndroidManifest.xml (package, version, theme), makes its
//                            Application subclass (manifest application android:name, else the class marked [Application]),
//                            attaches it and runs OnCreate on the main thread, then queues the launcher activity.
//   Launch(activityType)     starts an activity in a new task (what the launcher icon does); queued.
//   Application, Activities, TopActivity, ResumedActivity, ContentView   what is running and what the screen shows;
//   ShowingDialogs           dialogs on screen (topmost last): Dialog.Title, AlertDialog.Message/Buttons/PressButton;
//   SentIntents, IntentSent  intents for other apps (ACTION_VIEW to a browser or the store, settings screens), recorded only;
//   PressBack()              the back key: cancels the top dialog if it is cancelable, else the resumed activity's OnBackPressed;
//   MoveToBackground()       the home key: the resumed activity pauses and stops (ProcessLifecycleOwner: ON_PAUSE, ON_STOP);
//   MoveToForeground()       back to the app: the top activity restarts and resumes (ON_START, ON_RESUME);
//   PermissionAnswer         what the person answers to permission prompts (Granted by default); GrantPermission / RevokePermission;
//   ClipboardText            the text on the device's clipboard; NotificationsEnabled  the app's notification setting;
//   FontScale                the person's text size setting (Configuration.FontScale);
//   DataDirectory            the host folder that holds the app's files (Context.FilesDir is DataDirectory/files).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class StandInDevice
    {
        /// <summary>Raised when the app sends an intent to another app (browser, store, settings); the intent is also kept in SentIntents.</summary>
        public static event EventHandler<Intent> IntentSent
        {
            add => ActivityThread.IntentSent += value;
            remove => ActivityThread.IntentSent -= value;
        }

        public static Looper MainLooper => Looper.MainLooper;

        /// <summary>The app's assembly (given to Start).</summary>
        public static Assembly AppAssembly => AppPackage.Assembly;

        public static string PackageName => AppPackage.PackageName;

        public static Application Application => Application.Current;

        /// <summary>The live activities, bottom to top.</summary>
        public static IReadOnlyList<Activity> Activities => ActivityThread.Activities;

        public static Activity TopActivity => ActivityThread.Top;

        /// <summary>The activity the person sees and works (null while none is resumed, e.g. in the background).</summary>
        public static Activity ResumedActivity
        {
            get
            {
                var top = ActivityThread.Top;
                return top != null && top.LifecycleState == ActivityLifecycleState.Resumed ? top : null;
            }
        }

        /// <summary>The view tree of the resumed activity (what its SetContentView put in), or null.</summary>
        public static View ContentView => ResumedActivity?.ContentView;

        public static IReadOnlyList<Dialog> ShowingDialogs => Dialog.Showing;

        public static IReadOnlyList<Intent> SentIntents => ActivityThread.SentIntents;

        public static Permission PermissionAnswer
        {
            get => PermissionState.Answer;
            set => PermissionState.Answer = value;
        }

        public static IReadOnlyCollection<string> GrantedPermissions => PermissionState.All;

        public static void GrantPermission(string permission) => PermissionState.Set(permission, true);

        public static void RevokePermission(string permission) => PermissionState.Set(permission, false);

        public static string ClipboardText
        {
            get => ClipboardManager.Device.PrimaryClip?.GetItemAt(0)?.Text;
            set => ClipboardManager.Device.PrimaryClip = value == null ? null : ClipData.NewPlainText("text", value);
        }

        /// <summary>Whether the person lets the app show notifications (NotificationManagerCompat.AreNotificationsEnabled).</summary>
        public static bool NotificationsEnabled
        {
            get => AndroidX.Core.App.NotificationManagerCompat.Enabled;
            set => AndroidX.Core.App.NotificationManagerCompat.Enabled = value;
        }

        public static float FontScale
        {
            get => Configuration.Device.FontScale;
            set => Configuration.Device.FontScale = value;
        }

        public static string DataDirectory
        {
            get => StandInStorage.Root;
            set => StandInStorage.Root = value;
        }

        /// <summary>Installs and starts the app; the launcher activity (if any) is queued: run the loop to see it.</summary>
        public static Application Start(Assembly appAssembly)
        {
            if (Application.Current != null)
                throw new InvalidOperationException("The app is already running.");
            AppPackage.Assembly = appAssembly ?? throw new ArgumentNullException(nameof(appAssembly));
            var type = AppPackage.ApplicationType ?? typeof(Application);
            var application = (Application)Activator.CreateInstance(type, true);
            Looper.MainLooper.RunNow(() =>
            {
                application.AttachToDevice(new DeviceContext());
                AndroidX.Lifecycle.ProcessLifecycleOwner.OnApplicationCreated();
                application.OnCreate();
            });
            var launcher = AppPackage.LauncherActivityType;
            if (launcher != null)
                Launch(launcher);
            return application;
        }

        /// <summary>Starts an activity of the app in a new task, as the launcher does; queued.</summary>
        public static void Launch(Type activityType)
        {
            if (Application.Current == null)
                throw new InvalidOperationException("Start the app first (StandInDevice.Start).");
            var intent = new Intent(Application.Context, activityType)
                .SetAction(Intent.ActionMain)
                .AddFlags(ActivityFlags.NewTask);
            ActivityThread.StartActivity(intent, null, -1);
        }

        /// <summary>The back key, now, on the main thread.</summary>
        public static void PressBack()
        {
            Looper.MainLooper.RunNow(() =>
            {
                var dialog = Dialog.Showing.LastOrDefault();
                if (dialog != null)
                {
                    dialog.OnBackPressed();
                    return;
                }
                ResumedActivity?.OnBackPressed();
            });
        }

        /// <summary>The home key, now: the resumed activity pauses and stops.</summary>
        public static void MoveToBackground()
        {
            Looper.MainLooper.RunNow(() =>
            {
                var top = ActivityThread.Top;
                if (top == null)
                    return;
                if (top.LifecycleState == ActivityLifecycleState.Resumed)
                    ActivityThread.Pause(top);
                if (top.LifecycleState == ActivityLifecycleState.Paused)
                    ActivityThread.Stop(top, saveState: true);
                AndroidX.Lifecycle.ProcessLifecycleOwner.FlushPending();
            });
        }

        /// <summary>Back to the app, now: the top activity restarts and resumes.</summary>
        public static void MoveToForeground()
        {
            Looper.MainLooper.RunNow(() =>
            {
                var top = ActivityThread.Top;
                if (top == null || top.IsFinishing)
                    return;
                if (top.LifecycleState == ActivityLifecycleState.Stopped)
                    ActivityThread.Restart(top);
                if (top.LifecycleState == ActivityLifecycleState.Started || top.LifecycleState == ActivityLifecycleState.Paused)
                    ActivityThread.Resume(top);
            });
        }

        /// <summary>Runs the work that is due on the main loop (Looper.MainLooper.RunPending).</summary>
        public static int RunPending() => Looper.MainLooper.RunPending();
    }
}
