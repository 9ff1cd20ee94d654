/*
 * Implements IStorage and ISecureStorage with an in-memory string dictionary held per instance, so
 * values last only as long as the object and are shared only by callers holding the same instance.
 */
namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    using System.Collections.Generic;
    using pribeRel.Services.Storage.Contract;

    public class MockStorage : IStorage, ISecureStorage
    {
        private readonly Dictionary<string, string> _dictionary;

        public MockStorage()
        {
            _dictionary = new Dictionary<string, string>();
        }

        public void DeleteKey(string key)
        {
            if (HasKey(key))
            {
                _dictionary.Remove(key);
            }
        }

        /// <summary>
        /// A missing key returns null, the same as a key stored with a null value; only HasKey
        /// tells the two apart.
        /// </summary>
        public string GetValue(string key)
        {
            if (_dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            return null;
        }
        public bool HasKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        public void SetValue(string key, string value)
        {
            // Removing first lets SetValue overwrite, since Dictionary.Add throws on a duplicate
            // key; a null key throws ArgumentNullException.
            DeleteKey(key);
                _dictionary.Add(key, value);
        }

        public void Clear()
        {
            _dictionary.Clear();
        }
    }
}
