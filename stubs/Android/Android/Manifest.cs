// Stand-in for Android.Manifest (Mono.Android): the names of Android permissions.
namespace Android
{
    public sealed class Manifest
    {
        private Manifest() { }

        /// <summary>
        /// Only five permission names here, where Mono.Android's Manifest.Permission has one for
        /// every framework permission.
        /// </summary>
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string UseBiometric = "android.permission.USE_BIOMETRIC";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}
