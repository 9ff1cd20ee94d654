// Stand-in for Android's ContextImpl (the context behind every Application/Activity/Service; not public in Mono.Android) and
// for the installed package: DeviceContext answers resources, services, preferences, files and StartActivity;
// AppPackage reads the app's embedded AndroidManifest.xml (package, version, application and launcher names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    internal sealed class DeviceContext : Context
    {
        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>();
        private static readonly PackageManager ThePackageManager = new PackageManager();
        private static readonly ContentResolver TheContentResolver = new ContentResolver();

        private readonly Resources _resources;
        private readonly Resources.Theme _theme;
        private LayoutInflater _inflater;

        public DeviceContext(Resources resources = null)
        {
            _resources = resources ?? Resources.ForDevice;
            _theme = _resources.NewTheme();
            _theme.ApplyStyle(AppPackage.ThemeName);
        }

        public override Resources Resources => _resources;
        public override Resources.Theme Theme => _theme;
        public override string PackageName => AppPackage.PackageName;
        public override PackageManager PackageManager => ThePackageManager;
        public override ContentResolver ContentResolver => TheContentResolver;
        public override Java.IO.File FilesDir => Folder("files");
        public override Java.IO.File CacheDir => Folder("cache");
        public override Context ApplicationContext => (Context)Application.Context ?? this;
        public override Looper MainLooper => Looper.MainLooper;

        private static Java.IO.File Folder(string name)
        {
            var path = Path.Combine(StandInStorage.Root, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService:
                    return _inflater ??= new LayoutInflater(this);
                case ClipboardService:
                    return ClipboardManager.Device;
            }
            lock (Services)
            {
                if (!Services.TryGetValue(name ?? string.Empty, out var service))
                {
                    service = CreateService(name);
                    if (service != null)
                        Services[name] = service;
                }
                return service;
            }
        }

        // System services whose classes belong to the views part of the stand-in are made by name, so either part builds alone.
        private static Java.Lang.Object CreateService(string name)
        {
            // Only the input method service is made here, so any other name, including
            // NotificationService and WindowService, gives null in this stub, where Android
            // returns the matching manager.
            string typeName = name switch
            {
                InputMethodService => "Android.Views.InputMethods.InputMethodManager",
                _ => null,
            };
            var type = typeName == null ? null : typeof(DeviceContext).Assembly.GetType(typeName, false);
            if (type == null)
                return null;
            var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor?.Invoke(null) as Java.Lang.Object;
        }

        /// <summary>
        /// The mode is ignored in this stub, while current Android releases throw a
        /// SecurityException for WorldReadable or WorldWriteable.
        /// </summary>
        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name ?? string.Empty, out var preferences))
                    Preferences[name ?? string.Empty] = preferences = new SharedPreferences(Path.Combine(StandInStorage.Root, "shared_prefs", name + ".xml"));
                return preferences;
            }
        }

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, null, -1);

        public override ComponentName StartService(Intent service) => ServiceThread.StartService(service);

        public override bool StopService(Intent service) => ServiceThread.StopService(service);

        public override Context CreateConfigurationContext(Configuration overrideConfiguration)
            => new DeviceContext(new Resources(overrideConfiguration));

        public override Permission CheckSelfPermission(string permission) => PermissionState.Check(permission);
    }

    /// <summary>
    /// Where the device keeps the app's files (shared_prefs, files, cache), as /data/data/PACKAGE on a phone: the folder data of
    /// the user's device folder, pribeRel-device in the user's local application data (~/.local/share), so that each user
    /// (HOME) has a device of its own; the Xamarin.Essentials stand-in keeps the secure storage in the same device folder.
    /// StandInDevice.DataDirectory sets another.
    /// </summary>
    internal static class StandInStorage
    {
        private static string _root;

        public static string Root
        {
            get => _root ??= Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData,
                System.Environment.SpecialFolderOption.Create), "pribeRel-device", "data");
            set => _root = value;
        }
    }

    /// <summary>The installed app: its assembly and what its AndroidManifest.xml says.</summary>
    internal static class AppPackage
    {
        private const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        private static Assembly _assembly;
        private static XElement _manifest;
        private static bool _manifestRead;

        /// <summary>The app's assembly: the one given to StandInDevice.Start, else that of the running Application subclass.</summary>
        public static Assembly Assembly
        {
            get
            {
                if (_assembly != null)
                    return _assembly;
                var application = Application.Context?.GetType();
                return application != null && application != typeof(Application) ? application.Assembly : null;
            }
            set
            {
                _assembly = value;
                _manifest = null;
                _manifestRead = false;
            }
        }

        private static XElement Manifest
        {
            get
            {
                if (_manifestRead)
                    return _manifest;
                var assembly = Assembly;
                if (assembly == null)
                    return null;
                _manifestRead = true;
                using (var stream = assembly.GetManifestResourceStream("AndroidManifest.xml"))
                    _manifest = stream == null ? null : XDocument.Load(stream).Root;
                return _manifest;
            }
        }

        private static string Android(XElement element, string name) => (string)element?.Attribute(XName.Get(name, AndroidNamespace));

        public static string PackageName => (string)Manifest?.Attribute("package") ?? Assembly?.GetName().Name?.ToLowerInvariant() ?? "app";

        public static string VersionName => Android(Manifest, "versionName") ?? Assembly?.GetName().Version?.ToString() ?? "1.0";

        public static int VersionCode => int.TryParse(Android(Manifest, "versionCode"), out var code) ? code : 1;

        public static string Label => Android(Manifest?.Element("application"), "label");

        /// <summary>The app's theme: the manifest's application android:theme (e.g. "@style/AppTheme"), or null.</summary>
        public static string ThemeName => Android(Manifest?.Element("application"), "theme");

        /// <summary>The Application subclass: the manifest's application android:name, else the class marked [Application].</summary>
        public static Type ApplicationType
        {
            get
            {
                var named = FindType(Android(Manifest?.Element("application"), "name"), typeof(Application));
                return named ?? Assembly?.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttribute<ApplicationAttribute>() != null);
            }
        }

        /// <summary>The launcher activity: the manifest's activity with MAIN/LAUNCHER, else the class marked [Activity(MainLauncher = true)].</summary>
        public static Type LauncherActivityType
        {
            get
            {
                var application = Manifest?.Element("application");
                if (application != null)
                {
                    foreach (var activity in application.Elements("activity").Concat(application.Elements("activity-alias")))
                    {
                        var isLauncher = activity.Elements("intent-filter").Any(filter =>
                            filter.Elements("action").Any(a => Android(a, "name") == Intent.ActionMain)
                            && filter.Elements("category").Any(c => Android(c, "name") == Intent.CategoryLauncher));
                        if (isLauncher)
                        {
                            var type = FindType(Android(activity, "name") ?? Android(activity, "targetActivity"), typeof(Activity));
                            if (type != null)
                                return type;
                        }
                    }
                }
                return Assembly?.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            }
        }

        /// <summary>Finds a class of the app by its manifest name: a C# or Java-style full name (any case), ".Name", or the simple name.</summary>
        public static Type FindType(string name, Type baseType)
        {
            var assembly = Assembly;
            if (string.IsNullOrEmpty(name) || assembly == null)
                return null;
            if (name.StartsWith("."))
                name = PackageName + name;
            var candidates = assembly.GetTypes().Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract).ToList();
            var registered = candidates.FirstOrDefault(t => string.Equals(
                t.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name?.Replace('/', '.'), name, StringComparison.Ordinal));
            var exact = candidates.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
            if (registered != null || exact != null)
                return registered ?? exact;
            var simple = name.Substring(name.LastIndexOf('.') + 1);
            var bySimpleName = candidates.Where(t => string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase)).ToList();
            return bySimpleName.Count == 1 ? bySimpleName[0] : null;
        }
    }
}
