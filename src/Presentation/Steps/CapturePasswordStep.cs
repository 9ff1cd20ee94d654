/*
 * Password capture step. When the user creates the credential, it passes the view model to
 * PersonalDetailsState only if the view model validates.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.CapturePassword;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class CapturePasswordStep : BaseStep<PersonalDetailsState, CapturePasswordViewModel>, ICapturePasswordStep
    {
        public CapturePasswordStep(PersonalDetailsState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new CapturePasswordViewModel(navigationMediator, this);
        }
        
        public void OnCreateCredential()
        {
            // A failed validation ends the call with no state change.
            if (ViewModel.IsValid()) 
            { 
                State.SetPasswordAsync(StepViewModel);
            }
        }
    }
}
