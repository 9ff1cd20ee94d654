// Stand-in for AndroidX.Core.App.NotificationManagerCompat (Xamarin.AndroidX.Core): whether the person lets the app show
// notifications (StandInDevice.NotificationsEnabled; on by default).
using Android.Content;

namespace AndroidX.Core.App
{
    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        internal static bool Enabled { get; set; } = true;

        private NotificationManagerCompat() { }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => Enabled;
    }
}
