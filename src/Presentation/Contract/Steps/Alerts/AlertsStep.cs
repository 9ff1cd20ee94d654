/*
 * Icon kinds for alerts: information, warning and success.
 */
namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public enum AlertIconType
    {
        Information,
        Warning,
        Success,
    }
}
