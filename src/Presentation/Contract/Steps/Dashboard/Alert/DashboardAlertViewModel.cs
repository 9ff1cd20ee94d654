/*
 * Dashboard version of the dismissable alert: passes the alert and dismiss callback to the base
 * unchanged and only sets the step name to dashboard.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Alert
{
    public class DashboardAlertViewModel : DismissableAlertViewModel
    {
        protected override string StepName => "dashboard";

        public DashboardAlertViewModel(INavigationMediator navigationMediator, DismissableAlertModel alert, Action onDismissTapped) : 
            base(navigationMediator, alert, onDismissTapped)
        {
        }
    }
}
