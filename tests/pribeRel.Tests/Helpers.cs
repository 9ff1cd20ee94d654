/*
 * Provides in-memory test doubles: a logger that discards every message and reports every level
 * disabled, and a secure storage backed by a plain dictionary.
 */
using System;
using System.Collections.Generic;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Tests
{
    /// <summary>A logger that drops everything (the app's own logger is Android's).</summary>
    public class TestLogger : BaseLogger
    {
        /// <summary>
        /// The base constructor needs a log config and a session handler, and the fixed nested
        /// classes below supply them.
        /// </summary>
        public TestLogger() : base(new TestLogConfig(), new TestSessionHandler())
        {
        }

        public override void Log(LogLevel level, string sessionId, string message, string category = "") { }
        public override void Log(LogLevel level, string sessionId, string message, bool sensitive, string category = "") { }
        public override void Log(LogLevel level, string sessionId, string message, Exception exception, string code, string category = "") { }
        public override void Log(LogLevel level, string sessionId, string message, bool sensitive, Exception exception, string code, string category = "") { }
        public override void Log(LogLevel level, string sessionId, string message, string code, bool sensitive, string category = "") { }
        /// <summary>
        /// Every level reports disabled, so callers that check first never build their messages.
        /// </summary>
        public override bool IsEnabled(LogLevel level) => false;
        public override void Update(ILogConfig logConfig) { }

        private class TestLogConfig : ILogConfig
        {
            public LogLevel Level => LogLevel.Verbose;
            public bool LogSensitive => false;
            public long MaxSizePerFile => 1000;
        }

        private class TestSessionHandler : ISessionHandler
        {
            public string SessionId => "test";
        }
    }

    /// <summary>Storage kept in memory.</summary>
    public class MemoryStorage : ISecureStorage
    {
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// A missing key gives null instead of throwing.
        /// </summary>
        public string GetValue(string key) => Values.TryGetValue(key, out var value) ? value : null;
        /// <summary>
        /// Setting an existing key overwrites its value.
        /// </summary>
        public void SetValue(string key, string val) => Values[key] = val;
        /// <summary>
        /// Deleting a missing key does nothing.
        /// </summary>
        public void DeleteKey(string key) => Values.Remove(key);
        public void Clear() => Values.Clear();
    }
}
