/*
 * Registers InitialisePreviousIdentityIdStep to run for the RC21Q3 version.
 */
namespace Services.Migration.Implementation.Steps
{
	using Services.Migration.Implementation;

	public class InitialisePreviousIdentityIdStepRule : MigrationStepRule
	{
		public InitialisePreviousIdentityIdStepRule(InitialisePreviousIdentityIdStep step) : base(step)
		{
		}

		public override string VersionToApply => ApplicationVersion.RC21Q3;
	}
}
