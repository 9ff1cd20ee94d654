/*
 * Account setup screen step. It builds its view model with the mediator and itself as handler, and
 * forwards the register, recover and existing-account choices to AccountSetupState. It also keeps
 * the view model's alerts in step with the state's system messages.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.AccountSetup;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps
{
    public class AccountSetupStep : BaseStep<AccountSetupState, AccountSetupViewModel>, IAccountSetupStep
    {
        public AccountSetupStep(AccountSetupState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new AccountSetupViewModel(navigationMediator, this);
            // This must follow the StepViewModel assignment, because SetViewModelAlerts
            // dereferences StepViewModel.
            SetViewModelAlerts(State.GetSystemMessages());
        }

        public void OnRegisterClicked()
        {
            State.ShowOnboarding();
        }

        public void OnRecoverClicked()
        {
            State.OnRecover();
        }

        public void OnExistingAccountClicked()
        {
            State.OnExistingAccount();
        }
        
        private void OnDismissAlert(DismissableAlertModel alert)
        {
            State.OnDismissAlert(alert);
            // Reading the messages again after dismissal makes the view show the state's message
            // list as it stands once the alert is removed.
            SetViewModelAlerts(State.GetSystemMessages());
        }

        private void SetViewModelAlerts(IEnumerable<DismissableAlertModel> alerts)
        {
            base.StepViewModel.SetAlerts(alerts, OnDismissAlert);
        }
    }
}
