using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Migration.Contract;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Services.Migration
{
    /// <summary>
    /// Records the version of the running app with its data, so that the next start knows which version's data is on the device
    /// </summary>
    public class ApplicationContextFactory : IApplicationContextFactory
    {
        private readonly IApplicationMetaData _applicationMetaData;
        private readonly IStorage _fileStorage;

        public ApplicationContextFactory(IApplicationMetaData applicationMetaData, IStorage fileStorage)
        {
            _applicationMetaData = applicationMetaData;
            _fileStorage = fileStorage;
        }

        /// <summary>
        /// Call only after PerformMigration. Saving first makes the recorded version equal the
        /// running one, so no step would run.
        /// </summary>
        public void SaveCurrentContext()
        {
            _fileStorage.SetValue(StorageKey.ApplicationVersion.ToString(), _applicationMetaData.Version);
        }
    }
}
