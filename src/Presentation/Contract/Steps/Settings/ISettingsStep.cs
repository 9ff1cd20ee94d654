/*
 * Step contract with handlers for biometrics, password change, dashboard, logout, privacy, reset
 * and terms of use.
 */
namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public interface ISettingsStep : IStep
    {
        void OnBiometrics();
        void OnChangePassword();
        void OnDashboard();
        void OnLogout();
        void OnPrivacy();
        void OnReset();
        void OnTermsOfUse();
    }
}
