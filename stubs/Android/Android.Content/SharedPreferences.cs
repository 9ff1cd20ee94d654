// Stand-in for Android.Content.ISharedPreferences, ISharedPreferencesEditor and FileCreationMode (Mono.Android): small
// key/value stores, each kept as a device keeps it: a file shared_prefs/NAME.xml of the app's data directory, in Android's
// own format, read at the first use after a start and written at each commit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences : Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 0x8000,
        MultiProcess = 4,
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _file;

        /// <summary>The preferences kept in the file given (read now if it is there).</summary>
        public SharedPreferences(string file)
        {
            _file = file;
            if (!File.Exists(file))
                return;
            foreach (var element in XDocument.Load(file).Root?.Elements() ?? Enumerable.Empty<XElement>())
            {
                var name = (string)element.Attribute("name");
                var value = (string)element.Attribute("value");
                // Elements with any other name, such as Android's set element for string sets, are
                // skipped in this stub.
                switch (element.Name.LocalName)
                {
                    case "string": _values[name] = element.Value; break;
                    case "boolean": _values[name] = bool.Parse(value); break;
                    case "int": _values[name] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "long": _values[name] = long.Parse(value, CultureInfo.InvariantCulture); break;
                    case "float": _values[name] = float.Parse(value, CultureInfo.InvariantCulture); break;
                }
            }
        }

        // Called with _values locked.
        private void Write()
        {
            var map = new XElement("map", _values.Select(pair => pair.Value switch
            {
                string text => new XElement("string", new XAttribute("name", pair.Key), text),
                bool flag => new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", flag ? "true" : "false")),
                _ => new XElement(pair.Value is int ? "int" : pair.Value is long ? "long" : "float",
                    new XAttribute("name", pair.Key), new XAttribute("value", System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture))),
            }));
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            using (var writer = new StreamWriter(_file, false, new System.Text.UTF8Encoding(false)))
                new XDocument(new XDeclaration("1.0", "utf-8", "yes"), map).Save(writer);
        }

        public IDictionary<string, object> All
        {
            get
            {
                lock (_values)
                    return new Dictionary<string, object>(_values);
            }
        }

        public bool Contains(string key)
        {
            lock (_values)
                return _values.ContainsKey(key);
        }

        private T Get<T>(string key, T defValue)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) && value is T typed ? typed : defValue;
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private readonly HashSet<string> _removals = new HashSet<string>();
            private bool _clear;

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                _removals.Add(key);
                _changes.Remove(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            /// <summary>
            /// Commit in this stub either returns true or lets an IO exception from Write escape,
            /// where Android catches a failed write and returns false.
            /// </summary>
            public bool Commit()
            {
                lock (_owner._values)
                {
                    if (_clear)
                        _owner._values.Clear();
                    foreach (var key in _removals)
                        _owner._values.Remove(key);
                    foreach (var change in _changes)
                        _owner._values[change.Key] = change.Value;
                    _owner.Write();
                }
                _clear = false;
                _removals.Clear();
                _changes.Clear();
                return true;
            }

            /// <summary>
            /// Apply writes the file before it returns in this stub, unlike Android, which updates
            /// memory at once and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}
