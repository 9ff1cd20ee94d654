/*
 * Step contract offering biometric login, password login and password reset.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public interface IAuthenticateStep : IStep
    {
        void LoginWithBiometry();
        void LoginWithPassword();
        void ResetPassword();
    }
}
