// Stand-in for Android.Content.Intent and ActivityFlags (Mono.Android): what to start, with extras. An intent made with
// Intent(Context, Type) names an activity of the app; any other intent (ACTION_VIEW for a browser or the store, settings
// screens, ...) is for another app: the device records it as sent (StandInDevice.SentIntents) and does not handle it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        private readonly Bundle _extras = new Bundle();

        public Intent() { }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type ?? throw new ArgumentNullException(nameof(type));
        }

        public Intent(Intent other)
        {
            // A null intent gives an empty copy in this stub, where Android's copy constructor
            // throws a NullPointerException.
            if (other == null)
                return;
            Action = other.Action;
            Data = other.Data;
            Flags = other.Flags;
            ComponentType = other.ComponentType;
            foreach (var key in other._extras.KeySet())
                _extras.Put(key, other._extras.Get(key));
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public ActivityFlags Flags { get; set; }

        /// <summary>Stand-in: the activity class the intent names (Intent(Context, Type) or SetClass); null for an intent to another app.</summary>
        public Type ComponentType { get; set; }

        public Bundle Extras => _extras.IsEmpty ? null : new Bundle(_extras);

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            ComponentType = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public bool HasExtra(string name) => _extras.ContainsKey(name);

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtras(Bundle extras)
        {
            if (extras != null)
                foreach (var key in extras.KeySet())
                    _extras.Put(key, extras.Get(key));
            return this;
        }

        private Intent Put(string name, object value)
        {
            _extras.Put(name, value);
            return this;
        }

        public string GetStringExtra(string name) => _extras.Get(name) as string;

        public int GetIntExtra(string name, int defaultValue) => _extras.Get(name) is int value ? value : defaultValue;

        public long GetLongExtra(string name, long defaultValue) => _extras.Get(name) is long value ? value : defaultValue;

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras.Get(name) is bool value ? value : defaultValue;

        public Java.Lang.Object GetParcelableExtra(string name) => _extras.Get(name) as Java.Lang.Object;

        public Bundle GetBundleExtra(string name) => _extras.Get(name) as Bundle;

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (Data != null) parts.Add("dat=" + Data);
            if (Flags != 0) parts.Add("flg=0x" + ((int)Flags).ToString("x"));
            if (ComponentType != null) parts.Add("cmp=" + ComponentType.FullName);
            // This stub lists the extras' keys in sorted order and shows cmp as the managed
            // class's full name, where Android prints only "(has extras)" and a package/class
            // name.
            if (!_extras.IsEmpty) parts.Add("(has extras: " + string.Join(", ", _extras.KeySet().OrderBy(k => k)) + ")");
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
        ClearTask = 0x00008000,
        NoAnimation = 0x00010000,
        ReorderToFront = 0x00020000,
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException() { }

        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content
{
    /// <summary>Stand-in for Android.Content.ComponentName: the class of an activity or service of the app.</summary>
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context packageContext, System.Type type)
        {
            // A null context falls back to the app's package name in this stub, where Android
            // throws a NullPointerException.
            PackageName = packageContext?.PackageName ?? AppPackage.PackageName;
            ClassName = type?.FullName;
            Type = type;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        /// <summary>Stand-in: the managed class.</summary>
        public System.Type Type { get; }

        public string FlattenToString() => PackageName + "/" + ClassName;

        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }
}
