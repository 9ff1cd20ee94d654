/*
 * Step contract for changing the email, resending the code and sending the verification.
 */
namespace pribeRel.Presentation.Contract.Steps.CaptureEmailVerification
{
    public interface ICaptureEmailVerificationStep : IStep
    {
        void OnChangeEmail();
        void OnResendEmailVerificationCode();
        void OnSendEmailVerification();
    }
}
