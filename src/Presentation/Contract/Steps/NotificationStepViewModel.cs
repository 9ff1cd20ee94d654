/*
 * Holds at most one dismissable alert for a form step and raises a change notification when it is
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps
{


    public abstract class NotificationStepViewModel : FormViewModel
    {
        DismissableAlertViewModel _alert;


        protected NotificationStepViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
        }

        public DismissableAlertViewModel Alert
        {
            get => _alert;
            set => Set(nameof(Alert), ref _alert, value);
        }


        public void SetAlerts(IEnumerable<DismissableAlertModel> alerts, Action<DismissableAlertModel> onDismissAlert)
        {
            // Only the first model becomes a view model, because Select is lazy. A null or empty
            // sequence sets Alert to null. Each dismiss callback hands its own model back to
            // onDismissAlert.
            Alert = alerts?.Select(alert => new DismissableAlertViewModel(NavigationMediator, alert, () => onDismissAlert(alert))).FirstOrDefault();
        }
    }
}
