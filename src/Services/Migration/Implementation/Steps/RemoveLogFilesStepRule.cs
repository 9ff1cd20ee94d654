/*
 * Schedules RemoveLogFilesStep, the past-log-file cleanup, to apply at version RC21Q3.
 */
using Services.Migration.Implementation;

namespace Services.Migration.Implementation.Steps
{
    public class RemoveLogFilesStepRule : MigrationStepRule
    {
        public RemoveLogFilesStepRule(RemoveLogFilesStep step) : base(step)
        {
        }

        public override string VersionToApply => ApplicationVersion.RC21Q3;
    }
}
