/*
 * Extends IStep with one parameterless handler per dashboard entry, covering documents such as
 * passport or Medicare as well as help, settings and email change. Update takes a first name, an
 * identity strength and a flag for whether a system identity exists.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
    public interface IDashboardStep : IStep
    {
        void OnAbout();
        void OnAccountDetails();
        void OnBirthCertificate();
        void OnDriverLicence();
        void OnAustralianVisa();
        void OnCitizenshipCertificate();
        void OnFacialVerification();
        void OnMedicare();
        void OnLinking();
        void OnPribeRelHelp();
        void OnPassport();
        void OnSettings();
        void OnShowTutorial();
        void OnViewPribeRelInformation();
        void OnWhereCanILogin();
        void OnHowToUsePribeRel();
        void OnDoneWhatNow();
        void OnImmiCard();
        void Update(string firstName, IdentityStrength authStrength, bool hasSystemIdentity);
        void OnChangeEmail();
    }
}
