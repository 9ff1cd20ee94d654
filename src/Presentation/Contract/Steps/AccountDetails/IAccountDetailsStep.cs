/*
 * Step contract with one handler for each destination: dashboard, account settings, each identity
 * document kind, facial verification, supported services, linking and email update.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public interface IAccountDetailsStep : IStep
    {
        void OnDashboard();
        void OnAccountSettings();
        void OnDriverLicence();
        void OnPassport();
        void OnBirthCertificate();
        void OnMedicare();
        void OnFacialVerification();
        void OnSupportedServices();
        void OnAustralianVisa();
        void OnImmiCard();
        void OnCitizenshipCertificate();
        void OnLinking();
        void OnUpdateEmail();
    }
}
