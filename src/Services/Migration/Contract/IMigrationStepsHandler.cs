using System.Collections.Generic;

namespace pribeRel.Services.Migration.Contract
{
    /// <summary>
    /// Knows the migration steps and the application version from which each applies
    /// </summary>
    public interface IMigrationStepsHandler
    {
        /// <summary>
        /// The steps that bring data saved by the previous version up to the current version, oldest first:
        /// those whose version is newer than the previous version and not newer than the current one
        /// </summary>
        IEnumerable<IMigrationStep> GetSteps(string previousVersion, string currentVersion);
    }
}
