namespace pribeRel.Presentation.Contract.Steps.Dashboard.Alert
{
    public class DashboardAlertModel : DismissableAlertModel
    {
        public DashboardAlertModel(string message, AlertType alertType, string alertKey) : base(message, alertType, alertKey)
        {
        }
    }
}
