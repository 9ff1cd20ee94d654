/*
 * An alert confirming that a verification code was sent again to the new address; it hands
 * AlertViewModel a fixed title and text, the caller's onDismiss action, a Continue label and a
 * lowercase key.
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public class ResendVerificationCodeViewModel : AlertViewModel
    {
        const string ResentCodeTitle = "Code sent";
        const string ResentCodeDescription = "We sent another code to your new email address.";

        public ResendVerificationCodeViewModel(INavigationMediator navigationMediator, Action onDismiss)
            : base(navigationMediator, ResentCodeTitle, onDismiss, "Continue", "continue", ResentCodeDescription)
        {
        }
    }
}
