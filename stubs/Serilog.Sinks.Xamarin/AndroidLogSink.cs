// Stand-in for the Android log sink of Serilog.Sinks.Xamarin (not served by the package registry): `WriteTo.AndroidLog(outputTemplate: ...)` as droid/Services/Log/Droid's
// SerilogLogger calls it. Each event is rendered with the output template and written to Android.Util.Log (the Android stand-in's logcat) at the event's level.
// Needs the Serilog package (the project that compiles this file references Serilog and the Android stand-in). No device input.
using System;
using System.IO;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;

namespace Serilog
{
    public static class LoggerConfigurationAndroidLogExtensions
    {
        private const string DefaultOutputTemplate = "[{Level}] {Message}{NewLine}{Exception}";

        /// <summary>Writes log events to the Android log (logcat) under the given tag.</summary>
        public static LoggerConfiguration AndroidLog(
            this LoggerSinkConfiguration sinkConfiguration,
            LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum,
            string outputTemplate = DefaultOutputTemplate,
            IFormatProvider formatProvider = null,
            string tag = AndroidLogSink.DefaultTag)
        {
            if (sinkConfiguration == null)
                throw new ArgumentNullException(nameof(sinkConfiguration));
            if (outputTemplate == null)
                throw new ArgumentNullException(nameof(outputTemplate));

            var formatter = new MessageTemplateTextFormatter(outputTemplate, formatProvider);
            return sinkConfiguration.Sink(new AndroidLogSink(formatter, tag), restrictedToMinimumLevel);
        }
    }

    /// <summary>A Serilog sink that writes each event to Android.Util.Log.</summary>
    public sealed class AndroidLogSink : ILogEventSink
    {
        public const string DefaultTag = "pribeRel";

        private readonly ITextFormatter _formatter;
        private readonly string _tag;

        public AndroidLogSink(ITextFormatter formatter, string tag = DefaultTag)
        {
            _formatter = formatter ?? throw new ArgumentNullException(nameof(formatter));
            _tag = string.IsNullOrEmpty(tag) ? DefaultTag : tag;
        }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent == null)
                throw new ArgumentNullException(nameof(logEvent));

            string message;
            using (var writer = new StringWriter())
            {
                _formatter.Format(logEvent, writer);
                message = writer.ToString().TrimEnd('\r', '\n');
            }

            switch (logEvent.Level)
            {
                case LogEventLevel.Verbose:
                    Android.Util.Log.Verbose(_tag, message);
                    break;
                case LogEventLevel.Debug:
                    Android.Util.Log.Debug(_tag, message);
                    break;
                case LogEventLevel.Information:
                    Android.Util.Log.Info(_tag, message);
                    break;
                case LogEventLevel.Warning:
                    Android.Util.Log.Warn(_tag, message);
                    break;
                case LogEventLevel.Error:
                    Android.Util.Log.Error(_tag, message);
                    break;
                default:
                    Android.Util.Log.Wtf(_tag, message);
                    break;
            }
        }
    }
}
