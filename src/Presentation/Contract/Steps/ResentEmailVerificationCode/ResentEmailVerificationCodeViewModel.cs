/*
 * An alert telling the user that another verification code was emailed. It has a fixed title and
 * description, and one Continue button that runs onDismiss.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.ResentEmailVerificationCode
{
    public class ResentEmailVerificationCodeViewModel : AlertViewModel
    {
        const string ResentCodeTitle = "Code sent";
        const string ResentCodeDescription = "We sent another code to your email.";

        public ResentEmailVerificationCodeViewModel(INavigationMediator navigationMediator, Action onDismiss)
            : base(navigationMediator, ResentCodeTitle, onDismiss, "Continue", "continue", ResentCodeDescription)
        {
        }
    }
}
