using pribeRel.Services.Log.Contract;

namespace pribeRel.Application.Launcher
{
	/// <summary>
	/// Contains application specific log configuration.
	/// </summary>
	public class LogConfig : ILogConfig
	{
		public LogLevel Level => LogLevel.Debug;
		public bool LogSensitive => false;
		/// <summary>
		/// Evaluates to 3,000,000 bytes: (uint)3.0 is 3, multiplied by 1000 twice.
		/// </summary>
		public long MaxSizePerFile => (uint) 3.0 * 1000 * 1000; // Approximately 3MB
	}
}
