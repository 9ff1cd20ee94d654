/*
 * Resets stored app state by clearing four injected storages: memory, file, secure and legacy
 * secure.
 */
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Application.Launcher.Dev
{
    public class AppStateCleaner
    {
        private readonly IStorage _memoryStorage;
        private readonly IStorage _fileStorage;
        private readonly IStorage _secureStorage;
        private readonly IStorage _legacySecureStorage;

        public AppStateCleaner(IStorage memoryStorage, IStorage fileStorage, IStorage secureStorage, IStorage legacySecureStorage)
        {
            _memoryStorage = memoryStorage;
            _fileStorage = fileStorage;
            _secureStorage = secureStorage;
            _legacySecureStorage = legacySecureStorage;
        }

        /// <summary>
        /// Clears in a fixed order with no error handling, so if one Clear throws, every storage
        /// after it keeps its data.
        /// </summary>
        public void Clean()
        {
            _memoryStorage.Clear();
            _fileStorage.Clear();
            _secureStorage.Clear();
            _legacySecureStorage.Clear();
        }
    }
}
