/*
 * Intro screen shown before scanning a driver licence. It offers scan, manual entry or going back,
 * and each is forwarded to DriverLicenceState.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.DriverLicence
{
    public class DriverLicenceOCRIntroStep : BaseStep<DriverLicenceState, DriverLicenceOCRIntroViewModel>, IDriverLicenceOCRIntroStep
    {
        public DriverLicenceOCRIntroStep(DriverLicenceState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new DriverLicenceOCRIntroViewModel(navigationMediator, this);
        }

        public void OnPerformScan()
        {
            // The intro view model itself is passed to the state when a scan is performed.
            State.OnOCRCaptured(StepViewModel);
        }

        public void OnEnterManually()
        {
            State.EnterManually();
        }

        public void OnPreviousAsync()
        {
            State.NavigateBack();
        }
    }
}
