/*
 * Abstract base for the loggers. It turns each level-named call into one of the abstract Log
 * overloads, adding the current session id, and leaves writing, level filtering and config updates
 * to subclasses. Each instance gets a fresh GUID as Identifier, and a log file belongs to an
 * instance when its name contains that GUID. All file lookups go through GetAllLogFiles, which
 * lists the Logs folder under the app data directory and creates that folder when needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace pribeRel.Services.Log.Contract
{
    public abstract class BaseLogger : ILogger
    {
        /// <summary>
        /// Copied from the config once, at construction; Update is abstract, so subclasses decide
        /// whether to refresh it.
        /// </summary>
        protected bool LogSensitive;
        protected BaseLogger(ILogConfig logConfig, ISessionHandler sessionHandler)
        {
            LogConfig = logConfig;
            LogSensitive = logConfig.LogSensitive;
            // A new GUID for every instance; the file lookups below match names against it, so
            // each logger instance has its own current log.
            Identifier = Guid.NewGuid().ToString();
            SessionHandler = sessionHandler;
        }

        public string Identifier { get; }
        protected ILogConfig LogConfig { get; }

        protected ISessionHandler SessionHandler { get; }

        public void Debug(string message, [CallerMemberName] string category = "")
        {
            // category is passed on explicitly so the abstract Log gets the original caller's
            // member name, not "Debug". SessionId is read on every call, so a session change shows
            // up in the next entry.
            Log(LogLevel.Debug, SessionHandler.SessionId, message, category);
        }

        public void Debug(string message, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Debug, SessionHandler.SessionId, message, sensitive, category);
        }

        public void Error(string message, Exception exception, string code, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Error, SessionHandler.SessionId, message, exception, code, category);
        }

        public void Error(string message, Exception exception, string code, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Error, SessionHandler.SessionId, message, sensitive, exception, code, category);
        }

        public void Fatal(string message, Exception exception, string code, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Fatal, SessionHandler.SessionId, message, exception, code, category);
        }

        public void Fatal(string message, Exception exception, string code, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Fatal, SessionHandler.SessionId, message, sensitive, exception, code, category);
        }

        public void Info(string message, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Information, SessionHandler.SessionId, message, category);
        }

        public void Info(string message, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Information, SessionHandler.SessionId, message, sensitive, category);
        }

        public void Verbose(string message, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Verbose, SessionHandler.SessionId, message, category);
        }

        public void Verbose(string message, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Verbose, SessionHandler.SessionId, message, sensitive, category);
        }

        public void Warning(string message, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Warning, SessionHandler.SessionId, message, category);
        }

        public void Warning(string message, bool sensitive, [CallerMemberName] string category = "")
        {
            Log(LogLevel.Warning, SessionHandler.SessionId, message, sensitive, category);
        }

        public void Warning(string message, string code, bool sensitive, [CallerMemberName] string category = "")
        {
            // Goes to the code-plus-sensitive overload without an exception; that overload is
            // declared in this class but not on ILogger.
            Log(LogLevel.Warning, SessionHandler.SessionId, message, code, sensitive, category);
        }

        public abstract void Log(LogLevel level, string sessionId, string message,
                [CallerMemberName] string category = "");

        public abstract void Log(LogLevel level, string sessionId, string message, bool sensitive,
                [CallerMemberName] string category = "");

        public abstract void Log(LogLevel level, string sessionId, string message, Exception exception, string code,
                [CallerMemberName] string category = "");

        public abstract void Log(LogLevel level, string sessionId, string message, bool sensitive, Exception exception,
                string code, [CallerMemberName] string category = "");

        public abstract void Log(LogLevel level, string sessionId, string message, string code, bool sensitive,
                [CallerMemberName] string category = "");

        public abstract bool IsEnabled(LogLevel level);

        public IEnumerable<FileInfo> GetLogFiles(string id)
        {
            // Looks for id anywhere in FullName, which includes the directory path, not only the
            // file name.
            return GetAllLogFiles().Where(file => file.FullName.Contains(id));
        }

        public void ClearPastLogFiles()
        {
            // Every file in the logs directory whose path lacks this instance's Identifier is
            // deleted, whatever its name or kind.
            var outdatedFiles = GetAllLogFiles().Where(file => !file.FullName.Contains(Identifier));
            foreach (var outdatedFile in outdatedFiles)
            {
                outdatedFile.Delete();
            }
        }

        public virtual string GetCurrentLog()
        {
            // Returns an empty string when no file name contains Identifier or the matched file no
            // longer exists.
            var logFilePath = GetCurrentLogFile()?.FullName;
            if (logFilePath == null || !File.Exists(logFilePath))
                return string.Empty;

            // FileShare.ReadWrite lets the read go ahead while another handle still has the file
            // open for writing; the whole file is read into memory.
            using (var stream = new StreamReader(new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return stream.ReadToEnd();
            }
        }

        public virtual string GetLogsDirectory()
        {
            // The folder is checked and created on every call, so callers can use the returned
            // path right away.
            string logsDirectory = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Logs");
            if (!Directory.Exists(logsDirectory))
            {
                Directory.CreateDirectory(logsDirectory);
            }
            return logsDirectory;
        }

        protected FileInfo GetCurrentLogFile()
        {
            // Matches on Name, unlike GetLogFiles, and takes the first match in enumeration order
            // if several names contain Identifier.
            return GetAllLogFiles().FirstOrDefault(it => it.Name.Contains(Identifier));
        }

        private IEnumerable<FileInfo> GetAllLogFiles()
        {
            var info = new DirectoryInfo(GetLogsDirectory());
            // The Exists check covers the folder vanishing after GetLogsDirectory created it;
            // EnumerateFiles is lazy, so the directory is read only as the caller iterates.
            return !info.Exists? new List<FileInfo>() : info.EnumerateFiles();
        }

        public abstract void Update(ILogConfig logConfig);
    }
}
