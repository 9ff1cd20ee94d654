/*
 * Routes the contract's logging calls into the process-wide Serilog logger. Init builds that
 * logger to write JSON lines asynchronously to a rolling file and plain text to the Android log. A
 * shared level switch holds the minimum level, so Update can change it without rebuilding the
 * logger. LogSensitive, read on every call, decides whether events marked sensitive are written.
 * GetCurrentLog closes and flushes the logger before the base class reads the file, then calls
 * Init to build a new one.
 */
using Serilog;
using pribeRel.Services.Log.Contract;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace pribeRel.Services.Log.Droid
{
    /// <summary>
    /// Wrapper class for Serilog client logger that is configured to write out log files
    /// into the logs directory and to the Android log.
    /// </summary>
    public class SerilogLogger : BaseLogger
    {
        /// <summary>
        /// Shared by the logger pipeline and Update, so setting MinimumLevel takes effect on the
        /// live logger without rebuilding it.
        /// </summary>
        private readonly Serilog.Core.LoggingLevelSwitch _levelSwitch;

        public SerilogLogger(ILogConfig logConfig, ISessionHandler sessionHandler) : base(logConfig, sessionHandler)
        {
            // Starts at Information, but Init overwrites it with the configured level straight
            // away.
            _levelSwitch = new Serilog.Core.LoggingLevelSwitch(Serilog.Events.LogEventLevel.Information);

            Init();
        }

        private void Init()
        {
            var logLevel = GetLogEventLevel(LogConfig.Level);
            _levelSwitch.MinimumLevel = logLevel;

            // Replaces the static Serilog.Log.Logger, so every Serilog.Log call in this class goes
            // through this pipeline. The file name is fixed here from the local date and
            // Identifier. Files roll once MaxSizePerFile is reached and only seven are retained.
            // The async wrapper buffers 500 events and blocks the caller when full rather than
            // dropping events.
            Serilog.Log.Logger = new LoggerConfiguration().MinimumLevel
                .ControlledBy(_levelSwitch)
                .WriteTo.Async(a => a.File(new TextFormatter(),
                    Path.Combine(GetLogsDirectory(),
                    $"log-{DateTime.Now:yyyyMMdd}-" + Identifier + ".txt"),
                    fileSizeLimitBytes: LogConfig.MaxSizePerFile,
                    rollOnFileSizeLimit: true,
                    retainedFileCountLimit: 7,
                    encoding: Encoding.UTF8
                ), bufferSize: 500, blockWhenFull: true)
                .WriteTo.AndroidLog(outputTemplate: "[{Level}] {Message:l}{NewLine:l}{Exception:l}")
                .CreateLogger();
        }

        /// <summary>
        /// Returns the log level for Serilog.
        /// </summary>
        /// <param name="level">Level from contract.</param>
        /// <returns>Serilog suitable log level.</returns>
        private Serilog.Events.LogEventLevel GetLogEventLevel(LogLevel level)
        {
            // Warning, and any value not listed above, map to Warning.
            return level switch
            {
                LogLevel.Fatal => Serilog.Events.LogEventLevel.Fatal,
                LogLevel.Verbose => Serilog.Events.LogEventLevel.Verbose,
                LogLevel.Debug => Serilog.Events.LogEventLevel.Debug,
                LogLevel.Information => Serilog.Events.LogEventLevel.Information,
                LogLevel.Error => Serilog.Events.LogEventLevel.Error,
                _ => Serilog.Events.LogEventLevel.Warning,
            };
        }

        public override bool IsEnabled(LogLevel level)
        {
            // Asks the global logger, so the answer follows the current level switch.
            return Serilog.Log.IsEnabled(GetLogEventLevel(level));
        }

        public override void Log(LogLevel level, string sessionId, string message, [CallerMemberName] string category = "")
        {
            // Without an explicit flag the message counts as sensitive, so it is dropped unless
            // LogSensitive is on.
            Log(level, sessionId, message, true, category);
        }

        public override void Log(LogLevel level, string sessionId, string message, bool sensitive, [CallerMemberName] string category = "")
        {                       
            // A message is written when sensitive logging is on or the message is not sensitive;
            // with sensitive=true and LogSensitive=false nothing is written.
            if (LogSensitive || !sensitive)
            {
                // Category and message are joined into the template text, which TextFormatter
                // writes under MessageTemplate.
                Serilog.Log.ForContext("Code", "Unspecified")
                    .ForContext("SessionId", sessionId)
                    .Write(GetLogEventLevel(level), category + " - " + message);                
            }
        }

        /// <summary>
        /// Like the overload above, this one treats the message as sensitive.
        /// </summary>
        public override void Log(LogLevel level, string sessionId, string message, Exception exception, string code, [CallerMemberName] string category = "")
        {
            Log(level, sessionId, message, true, exception, code, category);
        }

        public override void Log(LogLevel level, string sessionId, string message, bool sensitive, Exception exception, string code, [CallerMemberName] string category = "")
        {
            if (LogSensitive || !sensitive)
            {
                if (exception != null)
                {
                    Serilog.Log.ForContext("Code", code)
                   .ForContext("SessionId", sessionId)
                   .Write(GetLogEventLevel(level), exception, category + " - " + message + " - " + exception?.StackTrace);

                    // GetBaseException follows InnerException to the innermost exception. When
                    // that differs from the logged one and is a CodedException, a second event is
                    // written, tagged with that exception's own Code.
                    var baseException = exception.GetBaseException();

                    if (!ReferenceEquals(baseException, exception))
                    {
                        if (baseException is Core.Exceptions.CodedException baseCodedException)
                        {
                            Serilog.Log.ForContext("Code", baseCodedException.Code)
                                .ForContext("SessionId", sessionId)
                                .Write(GetLogEventLevel(level), baseException, category + " - " + message + " - " + baseException?.StackTrace);
                        }
                    }
                }
                else
                {
                    // Reached with a null exception, so no stack trace is appended.
                    Serilog.Log.ForContext("Code", code)
                   .ForContext("SessionId", sessionId)
                   .Write(GetLogEventLevel(level), exception, category + " - " + message);
                }
            }
        }

        public override void Log(LogLevel level, string sessionId, string message, string code, bool sensitive, [CallerMemberName] string category = "")
        {
            // Passing a null exception sends this into the branch that logs only the message with
            // the given code.
            Log(level, sessionId, message, sensitive, null, code, category);
        }

        /// <summary>
        /// Returns the log contents of the currently active log.
        /// </summary>
        /// <returns>The contents of the currently active log file.</returns>
        public override string GetCurrentLog()
        {
            // Flush and close the existing log file.
            Serilog.Log.CloseAndFlush();

            // Get the log file contents from the base class.
            var currentLog = base.GetCurrentLog();

            // Re-create the log.
            Init();

            return currentLog;
        }

        public override void Update(ILogConfig logConfig)
        {
            _levelSwitch.MinimumLevel = GetLogEventLevel(logConfig.Level);
            // The sensitivity flag is inherited state read on each Log call, so no logger rebuild
            // is needed.
            LogSensitive = logConfig.LogSensitive;
        }
    }
}
