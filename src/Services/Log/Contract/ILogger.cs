/*
 * Contract for a session-aware logger. It offers level-named methods for writing entries, explicit
 * Log overloads that take a session id, and members for finding, reading and deleting log files.
 * BaseLogger implements it by forwarding each level method to a Log overload with the current
 * session id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace pribeRel.Services.Log.Contract
{
    public interface ILogger
    {
        /// <summary>
        /// BaseLogger matches log file names against Identifier, and CrashReporter stores it to
        /// mark crashed sessions.
        /// </summary>
        string Identifier { get; }

        void Update(ILogConfig logConfig);

        /// <summary>
        /// When left out, each category parameter defaults through CallerMemberName to the name of
        /// the calling member.
        /// </summary>
        void Debug(string message, [CallerMemberName] string category = "");
        void Debug(string message, bool sensitive, [CallerMemberName] string category = "");

        void Error(string message, Exception exception, string code, [CallerMemberName] string category = "");
        void Error(string message, Exception exception, string code, bool sensitive, [CallerMemberName] string category = "");

        void Fatal(string message, Exception exception, string code, [CallerMemberName] string category = "");
        void Fatal(string message, Exception exception, string code, bool sensitive, [CallerMemberName] string category = "");

        void Info(string message, [CallerMemberName] string category = "");
        void Info(string message, bool sensitive, [CallerMemberName] string category = "");

        void Verbose(string message, [CallerMemberName] string category = "");
        void Verbose(string message, bool sensitive, [CallerMemberName] string category = "");

        void Warning(string message, [CallerMemberName] string category = "");
        void Warning(string message, bool sensitive, [CallerMemberName] string category = "");
        void Warning(string message, string code, bool sensitive, [CallerMemberName] string category = "");

        /// <summary>
        /// Four Log overloads are declared here; the code-plus-sensitive variant without an
        /// exception appears only on BaseLogger.
        /// </summary>
        void Log(LogLevel level, string sessionId, string message, [CallerMemberName] string category = "");
        void Log(LogLevel level, string sessionId, string message, bool sensitive, [CallerMemberName] string category = "");
        void Log(LogLevel level, string sessionId, string message, Exception exception, string code, [CallerMemberName] string category = "");
        void Log(LogLevel level, string sessionId, string message, bool sensitive, Exception exception, string code, [CallerMemberName] string category = "");
        bool IsEnabled(LogLevel level);
        string GetLogsDirectory();
        IEnumerable<FileInfo> GetLogFiles(string id);
        void ClearPastLogFiles();
        string GetCurrentLog();
    }
}
