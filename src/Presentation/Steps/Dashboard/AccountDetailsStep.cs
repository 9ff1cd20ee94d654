/*
 * Drives the dashboard's account details screen by building an AccountDetailsViewModel from the
 * dashboard state and passing each user action on to that state, which does the navigation or
 * document work. The view model gets this step as its handler, and Update and RefreshViewModel
 * keep what it shows current.
 */
using System;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.AccountDetails;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class AccountDetailsStep : BaseStep<BaseDashboardState, AccountDetailsViewModel>, IAccountDetailsStep
    {
        /// <summary>
        /// Kept so RefreshViewModel can hand the application to the rebuilt view model.
        /// </summary>
        private IApplication _application;

        public AccountDetailsStep(BaseDashboardState state, INavigationMediator navigationMediator, ISession session, bool showCrossForBack, IApplication application):base(state)
        {
            _application = application;
            
            // Auth strength, process state and documents are read from the state once, here. The
            // documents lookup takes this step. Later changes arrive through Update.
            StepViewModel = new AccountDetailsViewModel(navigationMediator, this, session, state.GetAuthStrength(), state.GetProcessState(), state.GetDocuments(this), showCrossForBack, _application);
        }
        
        public void Update(string firstName, string lastName, string email, DateTime dateOfBirth, IdentityProofingInformation authStrengthType, ProcessState processState)
        {
            // The view model takes date of birth before email, so these two arguments swap places
            // when passed on.
            StepViewModel.Update(firstName, lastName, dateOfBirth, email, authStrengthType, processState);
        }

        public void OnAccountSettings()
        {
            // Account settings and dashboard both end in NavigateBack.
            State.NavigateBack();
        }
 
        public void OnDriverLicence()
        {
            State.OnDriverLicenceAsync();
        }

        public void OnPassport()
        {
            State.OnPassport();
        }

        public void OnBirthCertificate()
        {
            State.OnBirthCertificateAsync();
        }

        public void OnMedicare()
        {
            State.OnMedicare();
        }

        public void OnFacialVerification()
        {
            State.OnFacialVerification();
        }

        public void OnSupportedServices()
        {
            State.LaunchUrl("https://www.priberel.gov.au/supportedservices");
        }

        public void OnAustralianVisa()
        {
            State.OnAustralianVisa();
        }
        
        public void OnImmiCard()
        {
            State.OnImmiCard();
        }

        public void OnCitizenshipCertificate()
        {
            State.OnCitizenshipCertificate();
        }
        
        public void OnLinking()
        {
            State.OnLinking();
        }

        public void OnDashboard()
        {
            State.NavigateBack();
        }

        public void OnUpdateEmail()
        {
            State.OnChangeEmail();
        }
        
        public override void RefreshViewModel()
        {
            base.RefreshViewModel();
            // The base refresh runs first. The new view model is then built from the previous
            // instance instead of querying the state again as the constructor does.
            StepViewModel = new AccountDetailsViewModel(StepViewModel, this, _application);
        }
    }
}
