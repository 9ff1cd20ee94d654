/*
 * A migration step that asks the injected logger to clear past log files, with no condition and no
 * state of its own.
 */
namespace Services.Migration.Implementation.Steps
{
    using global::pribeRel.Services.Log.Contract;
    using global::pribeRel.Services.Migration;

    public class RemoveLogFilesStep : MigrationStep
    {
        private readonly ILogger _logger;

        public RemoveLogFilesStep(ILogger logger)
        {
            _logger = logger;
        }

        public override void Update()
        {
            _logger.ClearPastLogFiles();
        }
    }
}
