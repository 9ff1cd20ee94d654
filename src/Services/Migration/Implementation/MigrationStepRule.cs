using pribeRel.Services.Migration.Contract;

namespace Services.Migration.Implementation
{
    /// <summary>
    /// A migration step with the application version from which it applies
    /// </summary>
    public abstract class MigrationStepRule
    {
        protected MigrationStepRule(IMigrationStep step)
        {
            Step = step;
        }

        public IMigrationStep Step { get; }

        /// <summary>
        /// Must begin with two to four dot-separated numbers, such as "1.8"; otherwise parsing
        /// throws.
        /// </summary>
        public abstract string VersionToApply { get; }
    }
}
