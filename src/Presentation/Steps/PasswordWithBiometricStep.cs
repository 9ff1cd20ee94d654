/*
 * Password-with-biometric step. It keeps a PersonalDetailsState and, when the credential is
 * created, passes its view model straight to the state.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract.Steps.CapturePassword;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps
{
    public class PasswordWithBiometricStep : CapturePasswordWithBiometricStep
    {
        protected PersonalDetailsState State;
        public PasswordWithBiometricStep(PersonalDetailsState state, INavigationMediator navigationMediator)
        {
            State = state;
            StepViewModel = new CapturePasswordWithBiometricViewModel(navigationMediator, this);            
        }
        
        /// <summary>
        /// Unlike CapturePasswordStep, no IsValid check runs before the view model goes to the
        /// state.
        /// </summary>
        public override void OnCreateCredential()
        {
            State.SetPasswordWithBiometricAsync(StepViewModel);
        }
    }
}
