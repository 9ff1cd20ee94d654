/*
 * Ties MigrateCredentialWithQualifierStep to the RC21Q3 version, so the qualified credential move
 * applies at that version.
 */
using Services.Migration.Implementation;

namespace Services.Migration.Implementation.Steps
{
	public class MigrateCredentialWithQualifierStepRule : MigrationStepRule
	{
		public MigrateCredentialWithQualifierStepRule(MigrateCredentialWithQualifierStep step) : base(step)
		{
		}

		public override string VersionToApply => ApplicationVersion.RC21Q3;
	}
}
