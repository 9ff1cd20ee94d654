/*
 * Backs the dashboard screen with a view model and forwards each user action to the owning
 * BaseDashboardState. The view model is built in the constructor through RefreshViewModel. A
 * default variant is chosen while the process has not started or is pending, and the full
 * dashboard is used otherwise. Both variants take the first name, documents, identity strength and
 * system-identity flag read from the state. Alerts are attached to the view model with a dismiss
 * callback, which informs the state and then reapplies the state's current alert list.
 */
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Alert;
using pribeRel.Presentation.States;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class BaseDashboardStep : BaseStep<BaseDashboardState, DashboardViewModel>, IDashboardStep
    {
        protected INavigationMediator NavigationMediator { get; }
        protected IApplication Application { get; }

        public BaseDashboardStep(BaseDashboardState state, INavigationMediator navigationMediator,
            IApplication application) : base(state)
        {
            NavigationMediator = navigationMediator;
            Application = application;

            // This runs in the constructor, so a step always has a view model once built. The two
            // properties must be set before it because both view model constructors take them.
            RefreshViewModel();
        }

        public override void RefreshViewModel()
        {
            var processState = State.GetProcessState();
            // For example, Pending yields DefaultDashboardViewModel, which also receives the
            // process state. A value such as a completed state yields DashboardViewModel, which
            // does not receive it.
            StepViewModel = processState == ProcessState.NotStarted || processState == ProcessState.Pending
                ? new DefaultDashboardViewModel(NavigationMediator, this, State.GetFirstName(), State.GetDocuments(this),
                    State.GetAuthStrength(), State.HasSystemIdentity(), processState, Application)
                : new DashboardViewModel(NavigationMediator, this, State.GetFirstName(),
                    State.GetDocuments(this), State.GetAuthStrength(), State.HasSystemIdentity(), Application);

            // Alerts are set after the view model is replaced, so every refresh binds them to the
            // new instance.
            SetViewModelAlerts(State.GetAlerts());
        }

        public virtual void Update(string firstName, IdentityStrength authStrength, bool hasSystemIdentity)
        {
            // Changes the existing view model in place. The variant chosen at the last refresh is
            // kept even if the process state has changed since.
            StepViewModel.UpdateIdentity(firstName, authStrength, hasSystemIdentity);
        }

        public void OnAbout()
        {
            State.OnAboutAsync();
        }

        public void OnAccountDetails()
        {
            // This method and OnViewPribeRelInformation call the same state method and differ only
            // in the command passed.
            State.OnAccountDetailsAsync(Contract.Transition.Command.AccountDetails);
        }

        public void OnViewPribeRelInformation()
        {
            State.OnAccountDetailsAsync(Contract.Transition.Command.ViewPribeRelInformation);
        }

        public void OnSettings()
        {
            State.OnSettingsAsync();
        }

        public void OnShowTutorial()
        {
            State.OnShowTutorial();
        }

        public void OnPribeRelHelp()
        {
            // Opens a fixed help link through the state.
            State.LaunchUrl("https://www.identity-app.example/help");
        }

        public void OnWhereCanILogin()
        {
            // Opens the same link as OnDoneWhatNow.
            State.LaunchUrl("https://www.identity-app.example/supportedservices");
        }

        public void OnPassport()
        {
            State.OnPassport();
        }

        public void OnMedicare()
        {
            State.OnMedicare();
        }

        public void OnDriverLicence()
        {
            State.OnDriverLicenceAsync();
        }

        public void OnLinking()
        {
            State.OnLinking();
        }

        public void OnFacialVerification()
        {
            State.OnFacialVerification();
        }

        public void OnBirthCertificate()
        {
            State.OnBirthCertificateAsync();
        }


        private void OnDismissAlert(DashboardAlertModel alert)
        {
            // Invoked by the view model through the callback that SetViewModelAlerts registers.
            // After the state handles the dismissal, alerts are read again so the view shows the
            // state's current list.
            State.OnDismissAlert(alert);
            SetViewModelAlerts(State.GetAlerts());
        }

        private void SetViewModelAlerts(System.Collections.Generic.IEnumerable<DashboardAlertModel> alerts)
        {
            // Passes OnDismissAlert as the callback each time, so alerts set on a refresh or after
            // a dismissal stay dismissible.
            StepViewModel.SetAlerts(alerts, OnDismissAlert);
        }

        public void OnAustralianVisa()
        {
            State.OnAustralianVisa();
        }

        public void OnHowToUsePribeRel()
        {
            // Same action as OnShowTutorial.
            State.OnShowTutorial();
        }

        public void OnDoneWhatNow()
        {
            // Opens the same link as OnWhereCanILogin.
            State.LaunchUrl("https://www.identity-app.example/supportedservices");
        }

        public void OnImmiCard()
        {
            State.OnImmiCard();
        }

        public void OnCitizenshipCertificate()
        {
            State.OnCitizenshipCertificate();
        }

        public void OnChangeEmail()
        {
            State.OnChangeEmail();
        }
    }
}
