/*
 * Notification view model over an OutageAlert whose only specialisation is the "outage" step name.
 */
namespace pribeRel.Presentation.Contract.Steps.Loading.Alert
{
    public class OutageAlertViewModel : NotificationViewModel
    {
        protected override string StepName => "outage";

        public OutageAlertViewModel(OutageAlert alert) : base(alert)
        {
        }
    }
}
