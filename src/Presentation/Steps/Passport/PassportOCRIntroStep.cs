/*
 * Intro screen shown before a passport scan, built on BaseStep so that State comes from the base
 * constructor. Scanning hands the view model to the state's OnOCRCaptured, entering manually
 * switches to manual entry, and previous navigates back.
 */
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.Steps.Passport
{
    public class PassportOCRIntroStep : BaseStep<PassportState, PassportOCRIntroViewModel>, IPassportOCRIntroStep
    {
        public PassportOCRIntroStep (PassportState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new PassportOCRIntroViewModel(navigationMediator, this);
        }

        public void OnPerformScan()
        {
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
