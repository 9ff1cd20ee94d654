// Stand-in for the device's permission store (Android's PackageManager service; not public in Mono.Android): which runtime
// permissions the person granted. A request is answered with StandInDevice.PermissionAnswer (Granted unless the host says otherwise).
using System.Collections.Generic;

namespace Android.Content.PM
{
    internal static class PermissionState
    {
        /// <summary>
        /// Internet starts granted whatever the manifest says; Android grants it at install only if
        /// the manifest declares it.
        /// </summary>
        private static readonly HashSet<string> Granted = new HashSet<string>
        {
            Manifest.Permission.Internet,
        };

        public static Permission Answer { get; set; } = Permission.Granted;

        public static Permission Check(string permission)
        {
            lock (Granted)
                return permission != null && Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        /// <summary>The person answers a request: each permission is granted or denied as the host set.</summary>
        public static Permission[] Request(string[] permissions)
        {
            var results = new Permission[permissions.Length];
            lock (Granted)
            {
                for (var i = 0; i < permissions.Length; i++)
                {
                    if (Granted.Contains(permissions[i]))
                        results[i] = Permission.Granted;
                    else if ((results[i] = Answer) == Permission.Granted)
                        Granted.Add(permissions[i]);
                }
            }
            return results;
        }

        public static void Set(string permission, bool granted)
        {
            lock (Granted)
            {
                if (granted)
                    Granted.Add(permission);
                else
                    Granted.Remove(permission);
            }
        }

        public static IReadOnlyCollection<string> All
        {
            get
            {
                lock (Granted)
                    return new List<string>(Granted);
            }
        }
    }
}
