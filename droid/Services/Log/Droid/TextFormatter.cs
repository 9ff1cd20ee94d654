/*
 * Serializes each Serilog event as one JSON object on its own line, and SerilogLogger uses it for
 * its rolling log file. Fields are written in a fixed order: Timestamp, Level, every event
 * property, MessageTemplate, then Exception when present.
 */
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Json;
using pribeRel.Services.Date;
using System.IO;

namespace pribeRel.Services.Log.Droid
{
    public class TextFormatter : ITextFormatter
    {
        private JsonValueFormatter _valueFormatter;
        public TextFormatter() 
        {
            // The argument names the key the formatter uses for a structured value's type tag.
            _valueFormatter = new JsonValueFormatter("_typeTag");
        }

        public void Format(LogEvent logEvent, TextWriter output)
        {
            output.Write("{");

            JsonValueFormatter.WriteQuotedJsonString("Timestamp", output);
            output.Write(":");
            // The time is read from ServerDateTime.NowOrLocal when the event is formatted, in
            // round-trip "O" format; logEvent.Timestamp is not used.
            JsonValueFormatter.WriteQuotedJsonString(ServerDateTime.NowOrLocal.ToString("O"), output);
            output.Write(",");

            JsonValueFormatter.WriteQuotedJsonString("Level", output);
            output.Write(":");
            JsonValueFormatter.WriteQuotedJsonString(logEvent.Level.ToString(), output);
            output.Write(",");

            // Each property is followed by a comma, which stays valid because MessageTemplate is
            // written after the loop.
            foreach (var (key, value) in logEvent.Properties)
            {
                JsonValueFormatter.WriteQuotedJsonString(key, output);
                output.Write(":");
                _valueFormatter.Format(value, output);
                output.Write(",");
            }
                               
            JsonValueFormatter.WriteQuotedJsonString("MessageTemplate", output);
            output.Write(":");
            // The template is written unrendered, so property values appear only as their own
            // fields.
            JsonValueFormatter.WriteQuotedJsonString(logEvent.MessageTemplate.ToString(), output);

            if (logEvent.Exception != null)
            {
                // The comma goes before Exception, so no trailing comma is left when there is no
                // exception.
                output.Write(",");
                JsonValueFormatter.WriteQuotedJsonString("Exception", output);
                output.Write(":");
                JsonValueFormatter.WriteQuotedJsonString(logEvent.Exception.ToString(), output);
            }

            // Ending each object with a newline keeps one event per line in the file.
            output.Write("}" + System.Environment.NewLine);
        }
    }
}
