/*
 * Records which logger sessions ended in a crash and writes fatal log entries for crashes. Crashed
 * session ids are kept as a comma-separated list in crashed-sessions.txt inside the logger's logs
 * directory. Every change reads that list into a set, edits it and rewrites the whole file.
 * Construction hooks the process-wide unhandled-exception and unobserved-task-exception events,
 * whose handlers only write a Fatal entry; Log also adds the current logger's Identifier to the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace pribeRel.Services.Log.Contract
{
    public class CrashReporter : ICrashReporter
    {
        /// <summary>
        /// Static, so every instance in the process takes the same lock for its file reads and
        /// writes.
        /// </summary>
        private static readonly object _indexLock = new object();
        private readonly ILogger _logger;

        public CrashReporter(ILogger logger)
        {
            _logger = logger;
            Register();
        }

        private void Register()
        {
            // Removing first means a second Register call on the same instance leaves one
            // subscription per event, not two.
            Unregister();
            AppDomain.CurrentDomain.UnhandledException += this.OnUnhandledException;
            TaskScheduler.UnobservedTaskException += this.OnUnobservedTaskException;
        }
        private void Unregister()
        {
            AppDomain.CurrentDomain.UnhandledException -= this.OnUnhandledException;
            TaskScheduler.UnobservedTaskException -= this.OnUnobservedTaskException;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var e = (Exception) args.ExceptionObject;
            // Same message text as the task handler; the UHE code, not the text, tells the two
            // sources apart.
            _logger.Fatal("Unobserved task exception", e, "UHE000001", false, nameof(OnUnhandledException));
        }

        private void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs args)
        {
            Exception e = args.Exception;
            _logger.Fatal("Unobserved task exception", e, "UTE000001", false, nameof(OnUnobservedTaskException));
        }

        public bool Crashed
        {
            get { return GetCrashedLogIdentifiers().Any(); }
            private set
            {
                // true adds this logger's Identifier; false empties the whole file, dropping every
                // listed session, not just this one.
                if (value) UpdateCrashedLogIdentifiers(_logger.Identifier, false);
                else ResetCrashIndices();
            }
        }

        private string GetCrashLogIdentifiersFilePath()
        {
            return Path.Combine(_logger.GetLogsDirectory(), "crashed-sessions.txt");
        }

        public IEnumerable<string> GetCrashedLogIdentifiers()
        {
            if (!File.Exists(GetCrashLogIdentifiersFilePath()))
            {
                return new List<string>();
            }

            string[] identifiers = GetCrashIndices()?.Split(',') ?? Array.Empty<string>();
            // Blank pieces from an empty file or doubled commas are dropped: "a,,b" yields a and
            // b.
            return identifiers.Where(identifier => !String.IsNullOrWhiteSpace(identifier));
        }

        public void Add(string logIdentifier)
        {
            UpdateCrashedLogIdentifiers(logIdentifier, false);
        }

        public void Remove(string logIdentifier)
        {
            UpdateCrashedLogIdentifiers(logIdentifier, true);
        }

        private void UpdateCrashedLogIdentifiers(string identifier, bool remove)
        {
            // The HashSet drops duplicates, so adding an id that is already listed leaves the
            // content unchanged. Its enumeration order is not guaranteed, so the written order may
            // differ from the order read.
            HashSet<string> identifiers = new HashSet<string>(GetCrashedLogIdentifiers());
            if (remove)
            {
                identifiers.Remove(identifier);
            }
            else
            {
                identifiers.Add(identifier);
            }
            UpdateCrashIndices(string.Join(",", identifiers));
        }

        public void Log(Exception exception, string code)
        {
            // The session is marked as crashed before the Fatal entry is written.
            Crashed = true;
            _logger.Fatal("Registered crash", exception, code, false, nameof(Log));
        }

        private string GetCrashIndices()
        {
            lock (_indexLock)
            {
                var filePath = GetCrashLogIdentifiersFilePath();
                return File.Exists(filePath) ? File.ReadAllText(filePath) : "";
            }
        }

        private void UpdateCrashIndices(string crashIndices)
        {
            lock (_indexLock)
            {
                File.WriteAllText(GetCrashLogIdentifiersFilePath(), crashIndices);
            }
        }

        private void ResetCrashIndices()
        {
            lock (_indexLock)
            {
                File.WriteAllText(GetCrashLogIdentifiersFilePath(), "");
            }
        }
    }
}
