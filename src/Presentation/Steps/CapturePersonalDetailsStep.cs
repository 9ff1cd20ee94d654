/*
 * Personal details step that uses the same state type as the password steps. Next validates the
 * view model and only then passes it to PersonalDetailsState to store the details.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Contract.Steps.CapturePersonalDetails;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.CapturePersonalDetails;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class CapturePersonalDetailsStep : BaseStep<PersonalDetailsState, CapturePersonalDetailsViewModel>, ICapturePersonalDetailsStep
    {
        public CapturePersonalDetailsStep(PersonalDetailsState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new CapturePersonalDetailsViewModel(navigationMediator, this);
        }
        
        public void OnNext()
        {
            // Nothing reaches the state when IsValid fails.
            if (ViewModel.IsValid())
            {
                State.SetPersonalDetailsAsync(StepViewModel);
            }
        }
    }
}
