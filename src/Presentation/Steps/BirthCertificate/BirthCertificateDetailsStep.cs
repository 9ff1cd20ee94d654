/*
 * Binds the birth certificate details screen to its state. The constructor builds the view model
 * with a reference back to this step, and the screen's submit, back and browse actions are all
 * forwarded to the shared BirthCertificateState.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.BirthCertificate;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.BirthCertificate
{
    public class BirthCertificateDetailsStep : BaseStep<BirthCertificateState, BirthCertificateDocumentViewModel>, ICaptureBirthCertificateDetailsStep
    {
        public BirthCertificateDetailsStep(BirthCertificateState state, INavigationMediator navigationMediator) : base(state)
        {
            StepViewModel = new BirthCertificateDocumentViewModel(navigationMediator, this);
        }

        public void OnSubmit()
        {
            // Submission reaches the state only when the view model reports valid input; otherwise
            // nothing is sent.
            if (ViewModel.IsValid())
            {
                State.SubmitBirthCertificateDetailsAsync(StepViewModel);
            }
        }
        
        public void OnBack()
        {
            State.NavigateBack();
        }

        /// <summary>
        /// The browse action opens the state's help handler rather than a separate browse flow.
        /// </summary>
        public void OnBrowseClicked()
        {
            State.OnHelp();
        }
    }
}
