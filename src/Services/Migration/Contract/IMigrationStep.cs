namespace pribeRel.Services.Migration.Contract
{
    /// <summary>
    /// One change to the data an earlier version of the app left on the device
    /// </summary>
    public interface IMigrationStep
    {
        /// <summary>
        /// An exception here stops the steps after it in that migration.
        /// </summary>
        void Update();
    }
}
