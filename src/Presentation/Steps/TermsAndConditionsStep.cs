/*
 * Terms and conditions screen shown with a link and a version string. Accepting passes the view
 * model to AcceptTermsAndConditionsAsync, while rejecting does not decline outright but asks the
 * state to show the confirmation alert first.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;

namespace pribeRel.Presentation.Steps
{
    public class TermsAndConditionsStep : BaseStep<AccountSetupState, TermsAndConditionsViewModel>, ITermsAndConditionsStep
    {
        public TermsAndConditionsStep (AccountSetupState state, Contract.INavigationMediator navigationMediator, string link, string version) : base(state)
        {
            StepViewModel = new TermsAndConditionsViewModel(navigationMediator, this, true, link, version);
        }

        public void OnAccept()
        {
            State.AcceptTermsAndConditionsAsync(StepViewModel);
        }

        public void OnReject()
        {
            State.ShowTermsAndConditionsConfirmationAsync(StepViewModel);
        }
    }
}
