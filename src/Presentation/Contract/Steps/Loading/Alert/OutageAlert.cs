/*
 * A separate alert type for outage notices that only forwards the message, type and key to
 * AlertModel.
 */
namespace pribeRel.Presentation.Contract.Steps.Loading.Alert
{
    public class OutageAlert : AlertModel
    {
        public OutageAlert(string message, AlertType alertType, string alertKey) : base(message, alertType, alertKey)
        {
        }
    }
}
