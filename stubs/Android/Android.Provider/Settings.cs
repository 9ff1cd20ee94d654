// Stand-in for Android.Provider.Settings (Mono.Android): the device's system settings the app reads (its name), and the
// action that opens the app's page in the settings app (an intent to another app).
using System.Collections.Generic;
using Android.Content;

namespace Android.Provider
{
    public sealed class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";

        private Settings() { }

        public sealed class Secure
        {
            private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            private Secure() { }

            public static string GetString(ContentResolver resolver, string name) => Values.TryGetValue(name, out var value) ? value : null;
        }

        public sealed class Global
        {
            private static readonly Dictionary<string, string> Values = new Dictionary<string, string>
            {
                ["device_name"] = System.Environment.MachineName,
            };

            private Global() { }

            public static string GetString(ContentResolver resolver, string name) => Values.TryGetValue(name, out var value) ? value : null;
        }
    }
}
