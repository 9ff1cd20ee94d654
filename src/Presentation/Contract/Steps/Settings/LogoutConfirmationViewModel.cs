/*
 * A two-button alert confirming logout. Continue is wired with onConfirm and Cancel with
 * onDismiss, under a fixed title and question.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class LogoutConfirmationViewModel : AlertViewModel
    {
        public LogoutConfirmationViewModel(INavigationMediator navigationMediator, Action onConfirm, Action onDismiss)
            : base(navigationMediator, "Logout", onConfirm, "Continue", "continue", onDismiss, "Cancel", "cancel", "Are you sure you want to logout?")
        {
        }
    }
}
