// Stand-in for Android.OS.Bundle (Mono.Android): saved state and extras, as a plain key/value map.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// A Dictionary holds the values, so a null key throws ArgumentNullException in this stub,
        /// whereas Android's Bundle accepts a null key.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }

        public Bundle(Bundle other)
        {
            if (other != null)
                foreach (var pair in other._values)
                    _values[pair.Key] = pair.Value;
        }

        public ICollection<string> KeySet() => _values.Keys;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public bool IsEmpty => _values.Count == 0;

        public int Size() => _values.Count;

        public void Remove(string key) => _values.Remove(key);

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public bool GetBoolean(string key, bool defaultValue = false) => _values.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;

        public void PutParcelable(string key, IParcelable value) => _values[key] = value;

        public Java.Lang.Object GetParcelable(string key) => _values.TryGetValue(key, out var value) ? value as Java.Lang.Object : null;

        /// <summary>Stand-in: the raw value under a key.</summary>
        public object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        /// <summary>Stand-in: puts any value (used by Intent extras).</summary>
        internal void Put(string key, object value) => _values[key] = value;
    }
}
