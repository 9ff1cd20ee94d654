using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Audit;
using pribeRel.Business.Contract.Common.Event;
using pribeRel.Presentation.Contract.Steps.CapturePassword;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract;
using pribeRel.Business.Contract.Common.Device;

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
        
        public override void OnCreateCredential()
        {
            State.SetPasswordWithBiometricAsync(StepViewModel);
        }
    }
}
