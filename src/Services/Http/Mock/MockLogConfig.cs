/*
 * Gives the logger its settings while a mock test case runs.
 */
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Http.Mock
{
    public class MockLogConfig : ILogConfig
    {

        public LogLevel Level { get; set; }
        public bool LogSensitive { get; set; }
        /// <summary>
        /// The per-file size cap is fixed at 3,000,000; only Level and LogSensitive come from the
        /// test case's setup.
        /// </summary>
        public long MaxSizePerFile => 3000000;
    }
}
