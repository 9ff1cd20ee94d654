/*
 * Base for notifications that turns the alert's message into a label whose locator
 * CreateLocatorIdentifier builds from "notification.message".
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps
{
    public abstract class NotificationViewModel : LocatorViewModel
    {
        public LabelControl AlertMessage { get; }

        protected NotificationViewModel(AlertModel alert)
        {
            AlertMessage = new LabelControl(alert.Message, CreateLocatorIdentifier("notification.message"));
        }
    }
}
