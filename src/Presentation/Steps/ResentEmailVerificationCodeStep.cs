/*
 * Notice that an email verification code was resent. Its one dismiss action returns to the
 * previous screen through the stored EmailVerificationState.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.ResentEmailVerificationCode;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class ResentEmailVerificationCodeStep : AlertStep, IResentEmailVerificationCodeStep
    {
        public EmailVerificationState State { get; }

        public ResentEmailVerificationCodeStep(EmailVerificationState state, Contract.INavigationMediator navigationMediator)
        {
            // Dismiss reads State, which is assigned after this line, so the handler must not run
            // inside the view model constructor.
            StepViewModel = new ResentEmailVerificationCodeViewModel(navigationMediator, Dismiss);
            State = state;
        }

        public void Dismiss()
        {
            State.NavigateBack();
        }
    }
}
