// Stand-in for Android.Util.Log (Mono.Android): the device log (logcat), written to the host's standard error as "D/tag: message".
using System;

namespace Android.Util
{
    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
    }

    public static class Log
    {
        private static readonly object Lock = new object();

        public static int Verbose(string tag, string msg) => WriteLine(LogPriority.Verbose, tag, msg);
        public static int Debug(string tag, string msg) => WriteLine(LogPriority.Debug, tag, msg);
        public static int Info(string tag, string msg) => WriteLine(LogPriority.Info, tag, msg);
        public static int Warn(string tag, string msg) => WriteLine(LogPriority.Warn, tag, msg);
        public static int Error(string tag, string msg) => WriteLine(LogPriority.Error, tag, msg);
        public static int Wtf(string tag, string msg) => WriteLine(LogPriority.Assert, tag, msg);

        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => WriteLine(LogPriority.Error, tag, msg + Environment.NewLine + tr);

        /// <summary>
        /// Always true here, while Android's default level for a tag is Info, so Verbose and Debug
        /// give false there unless the tag's level is lowered.
        /// </summary>
        public static bool IsLoggable(string tag, LogPriority level) => true;

        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            var letter = priority switch
            {
                LogPriority.Verbose => 'V',
                LogPriority.Debug => 'D',
                LogPriority.Info => 'I',
                LogPriority.Warn => 'W',
                LogPriority.Error => 'E',
                _ => 'A',
            };
            var line = $"{letter}/{tag}: {msg}";
            lock (Lock)
                Console.Error.WriteLine(line);
            return line.Length;
        }

        public static int Println(LogPriority priority, string tag, string msg) => WriteLine(priority, tag, msg);
    }
}
