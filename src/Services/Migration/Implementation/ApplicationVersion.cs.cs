/*
 * Version strings held as constants; the step rules compare against RC21Q3, and the strings mix
 * three-part and four-part forms, so compare them as versions.
 */
namespace Services.Migration.Implementation
{
	public class ApplicationVersion
	{
		public const string InitialVersion = "1.0.0.0";

		public const string Version162 = "1.6.2";
		public const string RC20Q3 = "1.6.3.7";
		public const string Version164 = "1.6.4";

		public const string RC20Q4 = "1.7.0.5";

		public const string RC20Q4Hotfix2 = "1.7.2.3";

		public const string RC21Q1 = "1.7.4.5";

		public const string RC21Q1Hotfix = "1.7.9";

		public const string RC21Q1OutOfCycle = "1.8.0";

		public const string RC21Q3 = "1.8.0";
	}
}
