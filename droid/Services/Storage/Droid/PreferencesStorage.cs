using Android.Content;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Services.Storage.Droid
{
    /// <summary>
    /// A storage kept in the app's private shared preferences (a file of the app's data folder): it lasts until the app is
    /// removed or the storage is cleared. Each kind of storage has its own preferences file.
    /// </summary>
    public abstract class PreferencesStorage : IStorage
    {
        private readonly ISharedPreferences _preferences;

        protected PreferencesStorage(string name)
        {
            // Uses the application context, so the storage is not tied to any activity. Private
            // mode keeps the file readable only by this app.
            _preferences = Android.App.Application.Context.GetSharedPreferences(name, FileCreationMode.Private);
        }

        public bool HasKey(string key) => _preferences.Contains(key);

        public string GetValue(string key) => _preferences.GetString(key, null);

        /// <summary>
        /// Commit writes to disk synchronously on the calling thread, and its success result is
        /// discarded. DeleteKey and Clear do the same.
        /// </summary>
        public void SetValue(string key, string val) => _preferences.Edit().PutString(key, val).Commit();

        public void DeleteKey(string key) => _preferences.Edit().Remove(key).Commit();

        public void Clear() => _preferences.Edit().Clear().Commit();
    }

    /// <summary>The app's file storage (e.g. whether this is the first run).</summary>
    public class FileStorage : PreferencesStorage
    {
        public FileStorage() : base("pribeRel.fileStorage")
        {
        }
    }

    /// <summary>Where versions before the secure storage kept their secrets; the app only clears it.</summary>
    public class LegacySecureStorage : PreferencesStorage
    {
        public LegacySecureStorage() : base("pribeRel.legacySecureStorage")
        {
        }
    }
}
