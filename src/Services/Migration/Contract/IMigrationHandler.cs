namespace pribeRel.Services.Migration.Contract
{
    /// <summary>
    /// Brings the data an earlier version of the app left on the device up to the running version
    /// </summary>
    public interface IMigrationHandler
    {
        /// <summary>
        /// Until the new version is recorded, calling again reruns the same steps.
        /// </summary>
        void PerformMigration();
    }
}
