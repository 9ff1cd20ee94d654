/*
 * Holds the app's migration steps, each paired with a rule that names the version from which it
 * applies, and picks the steps to run for an upgrade. GetSteps keeps the rules whose version is
 * above the previous version and at most the running one, ordered by that version. Version names
 * are compared by their leading two to four numbers, with missing parts counted as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Migration.Contract;
using pribeRel.Services.Storage.Contract;
using Services.Migration.Implementation;
using Services.Migration.Implementation.Steps;

namespace pribeRel.Services.Migration
{
    /// <summary>
    /// The migration steps of the app, each with the version from which it applies
    /// </summary>
    public class MigrationStepsHandler : IMigrationStepsHandler
    {
        private readonly IEnumerable<MigrationStepRule> _stepRules;

        public MigrationStepsHandler(ILogger logger, IStorage secureStorage, IDevice device,
            ISecureStorage credentialStorage, ICredentialQualifierFactory credentialQualifierFactory)
        {
            _stepRules = new MigrationStepRule[]
            {
                new RemoveLogFilesStepRule(new RemoveLogFilesStep(logger)),
                new InitialisePreviousIdentityIdStepRule(new InitialisePreviousIdentityIdStep(secureStorage, device)),
                new MigrateCredentialWithQualifierStepRule(new MigrateCredentialWithQualifierStep(credentialStorage, credentialQualifierFactory))
            };
        }

        public IEnumerable<IMigrationStep> GetSteps(string previousVersion, string currentVersion)
        {
            var fromVersion = ToVersion(previousVersion);
            var toVersion = ToVersion(currentVersion);

            // Example: going from 1.7.2 to 1.9.0, a rule for 1.8.0 is kept, but rules for 1.7.2
            // (already applied) and 1.9.1 (not yet reached) are not. Equal previous and running
            // versions give no steps. OrderBy is stable, so rules with the same version keep their
            // array order.
            return _stepRules
                .Where(rule => ToVersion(rule.VersionToApply) > fromVersion && ToVersion(rule.VersionToApply) <= toVersion)
                .OrderBy(rule => ToVersion(rule.VersionToApply))
                .Select(rule => rule.Step)
                .ToList();
        }

        /// <summary>
        /// The version of the leading numbers of a version name ("1.8.0", "1.8.0.12-beta"), missing parts counted as 0,
        /// so that 1.8.0 and 1.8.0.0 are the same version
        /// </summary>
        private static Version ToVersion(string version)
        {
            // A name that does not start with number.number matches nothing, and Version.Parse
            // throws on the empty string.
            var parsed = Version.Parse(Regex.Match(version, @"^\d+(\.\d+){1,3}").Value);
            // Version reports a missing Build or Revision as -1. Clamping both to 0 makes 1.8
            // compare equal to 1.8.0.0.
            return new Version(parsed.Major, parsed.Minor, Math.Max(parsed.Build, 0), Math.Max(parsed.Revision, 0));
        }
    }
}
