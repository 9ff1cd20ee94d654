/*
 * Reads the app's own package info once, at construction, and exposes its short name, version name
 * and files directory path; BuildDate is left null.
 */
using System;
using System.Linq;
using Android.Content;
using pribeRel.Application.Launcher.Contract;

namespace pribeRel.Droid.Configuration
{
    public class ApplicationInfo : IApplicationInfo
    {
        public string Name { get; }
        public string Version { get; }
        public string BuildDate { get; }
        public string FilesDirectory { get; }

        public ApplicationInfo(Context context)
        {
            var package = context.PackageManager.GetPackageInfo(context.PackageName, 0);
         
            // Keeps the text after the last dot, so "com.example.app" becomes "app".
            Name = package.PackageName.Split('.').Last();
            Version = package.VersionName;
            BuildDate = null;
            FilesDirectory = context.FilesDir.AbsolutePath;
        }
    }
}
