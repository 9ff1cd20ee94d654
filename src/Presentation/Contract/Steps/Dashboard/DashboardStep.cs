/*
 * Declares the callbacks a dashboard step must implement. DashboardViewModel wires them into its
 * buttons, banner and per-document handlers, so most abstract methods here are the action behind
 * one dashboard control or document type.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{

    public abstract class DashboardStep : StepBase<DashboardViewModel>
    {
        public abstract void OnAbout();
        public abstract void OnAccountDetails();
        public abstract void OnBirthCertificate();
        public abstract void OnDriverLicence();
        public abstract void OnAustralianVisa();
        public abstract void OnCitizenshipCertificate();
        public abstract void OnFacialVerification();
        public abstract void OnMedicare();
        public abstract void OnLinking();
        public abstract void OnPribeRelHelp();
        public abstract void OnPassport();
        public abstract void OnSettings();
        public abstract void OnShowTutorial();
        public abstract void OnViewPribeRelInformation();
        public abstract void OnWhereCanILogin();
        public abstract void OnHowToUsePribeRel();
        public abstract void OnDoneWhatNow();
		public abstract void OnImmiCard();
        /// <summary>
        /// Takes the same three values as DashboardViewModel.SetupIdentity and UpdateIdentity:
        /// first name, strength and system-identity flag.
        /// </summary>
        public abstract void Update(string firstName, IdentityProofingInformation authStrength, bool hasSystemIdentity);
        public abstract void OnChangeEmail();
        public abstract void OnOpen();
    }
}
