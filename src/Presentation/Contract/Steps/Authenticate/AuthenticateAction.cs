/*
 * Action subtypes for authentication by biometrics, by password, or through a forgotten password.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public enum AuthenticateAction
    {
        Biometric,
        Password,
        ForgottenPassword,
    }
}
