/*
 * Email verification step. It displays the address being verified and sends the entered code to
 * EmailVerificationState after validation. Resend and change-address requests are forwarded
 * without validation.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Presentation.States;
using EnsureThat;

namespace pribeRel.Presentation.Steps
{
    public class CaptureEmailVerificationStep : BaseStep<EmailVerificationState, CaptureEmailVerificationViewModel>, ICaptureEmailVerificationStep
    {
        public CaptureEmailVerificationStep(EmailVerificationState state, INavigationMediator navigationMediator, string emailAddress) : base(state)
        {
            // A null, empty or whitespace-only address throws here, before any view model is
            // built.
            EnsureArg.IsNotNullOrWhiteSpace(emailAddress);
            StepViewModel = new CaptureEmailVerificationViewModel(navigationMediator, this, emailAddress);
        }
        
        public void OnChangeEmail()
        {
            State.ChangeEmailAddressAsync();
        }
        
        public void OnResendEmailVerificationCode()
        {            
            // Resend is not gated on IsValid, so it works with an empty or partial code entry; the
            // view model is still passed to the state.
            State.ResendVerificationCodeAsync(StepViewModel);
        }
        
        public void OnSendEmailVerification()
        {
            if (ViewModel.IsValid())
            {
                State.SubmitVerificationCodeAsync(StepViewModel);
            }
        }
    }
}
