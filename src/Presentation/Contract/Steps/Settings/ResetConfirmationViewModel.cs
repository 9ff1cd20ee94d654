/*
 * A two-button alert confirming an app reset. Continue is wired with onConfirm and Cancel with
 * onDismiss, and the description warns that identity must be proved again.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class ResetConfirmationViewModel : AlertViewModel
    {
        public ResetConfirmationViewModel(INavigationMediator navigationMediator, Action onConfirm, Action onDismiss)
            : base(navigationMediator, "Reset your app", onConfirm, "Continue", "continue", onDismiss, "Cancel", "cancel", "If you reset your app, you will need to prove your identity again.")
        {
        }
    }
}
