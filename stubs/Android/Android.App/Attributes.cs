// Stand-in for the Android.App manifest attributes (Mono.Android): [Activity], [Application], [Service], [IntentFilter],
// [MetaData]. They describe the app as its AndroidManifest.xml would; the device reads [Activity] (Theme, MainLauncher, Label)
// and [Application] when the manifest does not name the classes.
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Only some of the Mono.Android [Activity] properties exist here. The real attribute also has
    /// others, such as Permission, Process and TaskAffinity, which this stub cannot take.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool LargeHeap { get; set; }
        public bool UsesCleartextTraffic { get; set; }
    }

    /// <summary>
    /// The real [Service] also offers Process and IsolatedProcess, which are absent from this stub.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions ?? new string[0];
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataMimeType { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }
}
