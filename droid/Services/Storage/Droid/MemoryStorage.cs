using System.Collections.Concurrent;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Services.Storage.Droid
{
    /// <summary>A storage that lives as long as the app's process (e.g. the session's tokens).</summary>
    public class MemoryStorage : IStorage
    {
        /// <summary>
        /// Values last only for the process. The concurrent dictionary lets threads read and write
        /// without locking. A missing key reads as null, as in PreferencesStorage.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();

        public bool HasKey(string key) => _values.ContainsKey(key);

        public string GetValue(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public void SetValue(string key, string val) => _values[key] = val;

        public void DeleteKey(string key) => _values.TryRemove(key, out _);

        public void Clear() => _values.Clear();
    }
}
