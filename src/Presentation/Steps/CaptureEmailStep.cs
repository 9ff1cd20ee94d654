/*
 * Email capture step. On Next it validates the view model and, only if the view model is valid,
 * hands it to EmailState to set the address; invalid input produces no state call.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class CaptureEmailStep : BaseStep<EmailState, CaptureEmailViewModel>, ICaptureEmailStep
    {
        public CaptureEmailStep(EmailState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new CaptureEmailViewModel(navigationMediator, this);
        }
        
        public void OnNextClicked()
        {
            if (ViewModel.IsValid())
            {
                State.SetEmailAddressAsync(StepViewModel);
            }
        }
    }
}
