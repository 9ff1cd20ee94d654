/*
 * Shared behaviour for both dashboard variants. It picks which dashboard view model to show from
 * the process state, wires system alerts into it, and forwards every menu, document and help
 * action to a BaseDashboardState. The constructor stores its dependencies before calling
 * RefreshViewModel, because that method reads State, NavigationMediator and Application. Alerts
 * are re-read from the state after each dismissal, so the list on screen follows what the state
 * still holds.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class BaseDashboardActionableStep : DashboardStep
    {
        protected INavigationMediator NavigationMediator { get; }
        protected IApplication Application { get; }
        protected BaseDashboardState State { get; }

        public BaseDashboardActionableStep(BaseDashboardState state, INavigationMediator navigationMediator, IApplication application)
        {
            NavigationMediator = navigationMediator;
            Application = application;
            State = state;
            // Must stay after the assignments above; RefreshViewModel dereferences State, which
            // would still be null if it were called earlier.
            RefreshViewModel();
        }

        /// <summary>
        /// Rebuilds the view model from the current state. Example: with process state Pending, or
        /// NotStarted, the default dashboard view model is created and is also given the process
        /// state. With any other value, the regular dashboard view model is used without it.
        /// </summary>
        public override void RefreshViewModel()
        {
            ProcessState processState = State.GetProcessState();
            StepViewModel =
                processState == ProcessState.NotStarted || processState == ProcessState.Pending
                    ? new DefaultDashboardViewModel(NavigationMediator, this, State.GetFirstName(), State.GetDocuments(this), State.GetAuthStrength(), State.HasSystemIdentity(), processState)
                    : new DashboardViewModel(NavigationMediator, this, State.GetFirstName(), State.GetDocuments(this), State.GetAuthStrength(), State.HasSystemIdentity());
            
            // Alerts are set on the new view model each time, because the previous view model is
            // replaced.
            SetViewModelAlerts(State.GetSystemMessages());
        }

        public override void Update(string firstName, IdentityProofingInformation authStrength, bool hasSystemIdentity)
        {
            // Changes identity fields on the existing view model without rebuilding it, so the
            // chosen dashboard variant and its alerts stay as they are.
            StepViewModel.UpdateIdentity(firstName, authStrength, hasSystemIdentity);
        }
        
        public override void OnAbout()
        {
            State.OnAboutAsync();
        }
        
        public override void OnAccountDetails()
        {
            // Both this and the view-information action below open account details; the command
            // passed, Edit here and Forward there, is the only difference.
            State.OnAccountDetailsAsync(Command.Edit);
        }

        public override void OnViewPribeRelInformation()
        {
            State.OnAccountDetailsAsync(Command.Forward);
        }
        
        public override void OnSettings()
        {
            State.OnSettingsAsync();
        }

        public override void OnShowTutorial()
        {
            State.OnShowTutorial();
        }

        public override void OnPribeRelHelp()
        {
            State.LaunchUrl("https://www.priberel.gov.au/help");
        }

        public override void OnWhereCanILogin()
        {
            State.LaunchUrl("https://www.priberel.gov.au/supportedservices");
        }

        public override void OnPassport()
        {
            State.OnPassport();
        }

        public override void OnMedicare()
        {
            State.OnMedicare();
        }

        public override void OnDriverLicence()
        {
            State.OnDriverLicenceAsync();
        }

        public override void OnLinking()
        {
            State.OnLinking();
        }

        public override void OnFacialVerification()
        {
            State.OnFacialVerification();
        }

        public override void OnBirthCertificate()
        {
            State.OnBirthCertificateAsync();
        }
        
        /// <summary>
        /// Callback handed to the view model with the alerts. The state removes the alert first,
        /// then the refreshed list is pushed back so the dismissed alert is no longer shown.
        /// </summary>
        private void OnDismissAlert(DismissableAlertModel alert)
        {
            State.OnDismissAlert(alert);
            SetViewModelAlerts(State.GetSystemMessages());
        }

        private void SetViewModelAlerts(IEnumerable<DismissableAlertModel> alerts)
        {
            StepViewModel.SetAlerts(alerts, OnDismissAlert);
        }

        public override void OnAustralianVisa()
        {
            State.OnAustralianVisa();
        }

        public override void OnHowToUsePribeRel()
        {
            State.OnShowTutorial();
        }

        /// <summary>
        /// Opens the same supported services page as OnWhereCanILogin.
        /// </summary>
        public override void OnDoneWhatNow()
        {
            State.LaunchUrl("https://www.priberel.gov.au/supportedservices");
        }

        public override void OnImmiCard()
        {
            State.OnImmiCard();
        }

        public override void OnCitizenshipCertificate()
        {
            State.OnCitizenshipCertificate();
        }

        public override void OnChangeEmail()
        {
            State.OnChangeEmail();
        }

        public override void OnOpen()
        {
            State.ShowIdentityStrengthMessagePopup();
        }
    }
}
