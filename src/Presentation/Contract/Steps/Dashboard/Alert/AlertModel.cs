/*
 * Immutable alert carrying a message, a type and a key; the constructor rejects a null, empty or
 * whitespace message or key, so every instance holds text in both.
 */
using EnsureThat;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Alert
{
    public class AlertModel
    {
        public string Message { get; }
        public AlertType Type { get; }
        public string AlertKey { get; }

        public AlertModel(string message, AlertType alertType, string alertKey)
        {
            EnsureArg.IsNotNullOrWhiteSpace(message, nameof(message));
            EnsureArg.IsNotNullOrWhiteSpace(alertKey, nameof(alertKey));
            Message = message;
            Type = alertType;
            AlertKey = alertKey;
        }
    }
}
