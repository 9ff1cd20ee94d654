// Stand-in for Android.Runtime.JavaDictionary (Mono.Android): a java.util.Map seen from C#; here an in-memory dictionary.
using System;
using System.Collections;

namespace Android.Runtime
{
    /// <summary>
    /// FromJniHandle hands back the stored object itself, so a handle to anything that is not an
    /// IDictionary gives null here; Mono.Android would wrap such a handle in a new JavaDictionary.
    /// </summary>
    public class JavaDictionary : Java.Lang.Object, IDictionary
    {
        private readonly Hashtable _items = new Hashtable();

        public JavaDictionary() { }

        public JavaDictionary(IDictionary items)
        {
            if (items != null)
                foreach (DictionaryEntry entry in items)
                    _items[entry.Key] = entry.Value;
        }

        public static IDictionary FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var target = HandleTable.Resolve(handle, transfer);
            return target as IDictionary;
        }

        public object this[object key] { get => _items[key]; set => _items[key] = value; }
        public ICollection Keys => _items.Keys;
        public ICollection Values => _items.Values;
        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public int Count => _items.Count;
        public object SyncRoot => _items.SyncRoot;
        public bool IsSynchronized => false;
        public void Add(object key, object value) => _items.Add(key, value);
        public void Clear() => _items.Clear();
        public bool Contains(object key) => _items.Contains(key);
        public IDictionaryEnumerator GetEnumerator() => _items.GetEnumerator();
        public void Remove(object key) => _items.Remove(key);
        public void CopyTo(Array array, int index) => _items.CopyTo(array, index);
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
