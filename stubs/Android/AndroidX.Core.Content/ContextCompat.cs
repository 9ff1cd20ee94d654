// Stand-in for AndroidX.Core.Content.ContextCompat (Xamarin.AndroidX.Core): context helpers that work the same on every
// Android version — permissions, drawables, colours, the main thread's executor (runs work on Looper.MainLooper).
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Java.Util.Concurrent;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        protected ContextCompat() { }

        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);

        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme).ToArgb();

        public static IExecutor GetMainExecutor(Context context) => MainExecutor.Instance;

        private sealed class MainExecutor : Java.Lang.Object, IExecutor
        {
            public static readonly MainExecutor Instance = new MainExecutor();

            public void Execute(Java.Lang.IRunnable command)
            {
                // On the main thread this runs the command at once, whereas AndroidX's main
                // executor always posts it to the main looper.
                if (Looper.MainLooper.IsCurrentThread)
                    command.Run();
                else
                    Looper.MainLooper.Post(command.Run);
            }
        }
    }
}
