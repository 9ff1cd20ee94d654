using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Migration.Contract;
using pribeRel.Services.Storage.Contract;
using Services.Migration.Implementation;

namespace pribeRel.Services.Migration
{
    /// <summary>
    /// Runs the migration steps for the data on the device: from the version recorded with it
    /// (see <see cref="ApplicationContextFactory"/>) up to the running version. Data recorded with no version
    /// comes from a version before versions were recorded, the initial one.
    /// </summary>
    public class MigrationHandler : IMigrationHandler
    {
        private readonly IApplicationMetaData _applicationMetaData;
        private readonly IStorage _fileStorage;
        private readonly IMigrationStepsHandler _migrationStepsHandler;

        public MigrationHandler(IApplicationMetaData applicationMetaData, IStorage fileStorage, IMigrationStepsHandler migrationStepsHandler)
        {
            _applicationMetaData = applicationMetaData;
            _fileStorage = fileStorage;
            _migrationStepsHandler = migrationStepsHandler;
        }

        /// <summary>
        /// Does not record the new version. The caller saves it afterwards, or the same steps run
        /// again on the next start.
        /// </summary>
        public void PerformMigration()
        {
            var versionKey = StorageKey.ApplicationVersion.ToString();
            // A fresh install has no key either, so it runs every step newer than InitialVersion
            // on empty storage.
            var previousVersion = _fileStorage.HasKey(versionKey)
                ? _fileStorage.GetValue(versionKey)
                : ApplicationVersion.InitialVersion;

            // Runs the steps in the order GetSteps gives. An exception ends the loop, and the
            // later steps do not run.
            foreach (var step in _migrationStepsHandler.GetSteps(previousVersion, _applicationMetaData.Version))
            {
                step.Update();
            }
        }
    }
}
