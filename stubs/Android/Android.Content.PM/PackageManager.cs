// Stand-in for Android.Content.PM.PackageManager, PackageInfo and PackageInfoFlags (Mono.Android): what the device knows
// about the installed app (from its AndroidManifest.xml) and about its own hardware (a camera, so the scan flows work).
using System;
using System.Collections.Generic;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraAny = "android.hardware.camera.any";
        public const string FeatureCameraFront = "android.hardware.camera.front";
        public const string FeatureFingerprint = "android.hardware.fingerprint";

        private static readonly HashSet<string> Features = new HashSet<string>
        {
            FeatureCamera, FeatureCameraAny, FeatureCameraFront, FeatureFingerprint,
        };

        internal PackageManager() { }

        public virtual bool HasSystemFeature(string name) => name != null && Features.Contains(name);

        /// <summary>
        /// The flags are ignored; Android fills activities, metadata or permissions into the
        /// PackageInfo when the matching flag is set.
        /// </summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AppPackage.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo
            {
                PackageName = AppPackage.PackageName,
                VersionName = AppPackage.VersionName,
                VersionCode = AppPackage.VersionCode,
            };
        }

        /// <summary>
        /// The package name is ignored, unlike Android, which checks the permission for the named
        /// package.
        /// </summary>
        public virtual Permission CheckPermission(string permName, string packageName) => PermissionState.Check(permName);

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
        Permissions = 4096,
    }
}
