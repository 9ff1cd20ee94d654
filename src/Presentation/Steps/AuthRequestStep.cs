/*
 * Authorisation request step. It shows a reference code, and on accept passes the entered code to
 * AuthRequestState only if the view model validates; reject is forwarded with no check.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.AuthRequest;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class AuthRequestStep : BaseStep<AuthRequestState, AuthRequestViewModel>, IAuthRequestStep
    {
        public AuthRequestStep(AuthRequestState state, INavigationMediator navigationMediator, string referenceCode, bool validateCode) : base(state)
        {
            StepViewModel = new AuthRequestViewModel(navigationMediator, this, referenceCode, validateCode);
        }

        public void OnAccept()
        {
            // ViewModel and StepViewModel are the same object through BaseStep, so this checks the
            // view model whose CodeEntry is read next.
            if (ViewModel.IsValid())
            {
                State.AuthRequestAccepted(StepViewModel.CodeEntry.Value);
            }          
        }

        public void OnReject()
        {
            State.AuthRequestRejected();
        }
    }
}
