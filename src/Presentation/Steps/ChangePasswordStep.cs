/*
 * Change password step. Next validates the view model and then submits it to ChangePasswordState;
 * Back navigates back through the state without validation.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.ChangePassword;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class ChangePasswordStep : BaseStep<ChangePasswordState, ChangePasswordViewModel>, IChangePasswordStep
    {
        public ChangePasswordStep(ChangePasswordState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new ChangePasswordViewModel(navigationMediator, this);
        }
        
        public void OnNext()
        {
            if (ViewModel.IsValid())
            {
                State.ChangePasswordAsync(StepViewModel);
            }
        }
        
        public void OnBack()
        {
            // Back skips validation, so partly entered or invalid values never block leaving the
            // step.
            State.NavigateBack();
        }
    }
}
