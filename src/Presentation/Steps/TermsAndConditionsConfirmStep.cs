/*
 * Confirmation alert for declining the terms and conditions. The affirmative handler is the
 * state's decline method, and the other handler navigates back.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.TermsAndConditionsConfirm;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class TermsAndConditionsConfirmStep : AlertStep
    {
        public TermsAndConditionsConfirmStep(AccountSetupState state, Contract.INavigationMediator navigationMediator)
        {
            StepViewModel = new TermsAndConditionsConfirmViewModel(navigationMediator,
                state.OnTermsAndConditionsDeclinedAsync,
                state.NavigateBack);
        }
    }
}
