/*
 * Screen for the code sent to verify a new email address. Every action passes the stored
 * VerifyEmailContext to UpdateEmailState: back goes to changing the address, cancel cancels the
 * update, resend requests a new code, and submit sends the entered code when it is valid.
 */
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.UpdateEmail
{
    public class VerifyUpdateEmailStep : VerifyUpdateEmailDetailsStep
    {
        private readonly UpdateEmailState _state;
        private readonly VerifyEmailContext _verifyEmailContext;

        public VerifyUpdateEmailStep(UpdateEmailState state, Contract.INavigationMediator navigationMediator, VerifyEmailContext verifyEmailContext)
        {
            _state = state;
            StepViewModel = new VerifyUpdateEmailViewModel(navigationMediator, this, verifyEmailContext);
            _verifyEmailContext = verifyEmailContext;
        }

        public override void OnBack()
        {
            // Back does not simply navigate; it asks the state to change the address, using the
            // context.
            _state.ChangeUpdateEmailAsync(_verifyEmailContext);
        }

        public override void OnCancel()
        {
            _state.CancelUpdateEmailAsync(_verifyEmailContext);
        }

        public override void OnResend()
        {
            _state.ResendCodeAsync(StepViewModel, _verifyEmailContext);
        }

        public override void OnSubmit()
        {
            if (StepViewModel.IsValid())
            {
                _state.SubmitVerificationCodeAsync(StepViewModel, _verifyEmailContext);
            }
        }

        /// <summary>
        /// Overwrites the submit, cancel and resend links from a task response, so later submit,
        /// cancel and resend calls use that response's links.
        /// </summary>
        internal void UpdateEmailContext(UpdateEmailTaskResponseModel response)
        {
            _verifyEmailContext.SubmitLink = response.SubmitLink;
            _verifyEmailContext.CancelLink = response.CancelLink;
            _verifyEmailContext.ResendLink = response.ResendLink;
        }
    }
}
