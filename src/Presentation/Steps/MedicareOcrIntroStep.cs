/*
 * Medicare card scan intro step. The user can scan, which passes the view model to MedicareState's
 * OCR handler, enter details manually, or go back; none of these actions validates first.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.MedicareCard;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class MedicareOcrIntroStep : BaseStep<MedicareState, MedicareOcrIntroViewModel>, IMedicareOcrIntroStep
    {        
        public MedicareOcrIntroStep(MedicareState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new MedicareOcrIntroViewModel(navigationMediator, this);
        }
        
        public void OnPerformScan()
        {
            State.OnOCRCaptured(StepViewModel);
        }
        
        public void OnEnterManually()
        {
            State.EnterManually();
        }
        
        /// <summary>
        /// Calls NavigateBack and returns; nothing here is awaited.
        /// </summary>
        public void OnPreviousAsync()
        {
            State.NavigateBack();
        }
    }
}
