namespace pribeRel.Services.Migration.Contract
{
    /// <summary>
    /// Keeps the context of the running app (e.g. its version) so that a later version can tell what to migrate from
    /// </summary>
    public interface IApplicationContextFactory
    {
        /// <summary>
        /// Records the running version; the next start migrates from it.
        /// </summary>
        void SaveCurrentContext();
    }
}
