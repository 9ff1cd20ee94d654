/*
 * Screen for entering a new email address. Valid input is sent with the stored UpdateEmailContext
 * to SubmitEmailAsync, and back navigates through the state.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;

namespace pribeRel.Presentation.Steps.UpdateEmail
{
    public class UpdateEmailStep : UpdateEmailDetailsStep
    {
        private UpdateEmailState State;
        private UpdateEmailContext _updateContext;

        public UpdateEmailStep(UpdateEmailState state, Contract.INavigationMediator navigationMediator, UpdateEmailContext updateContext)
        {
            State = state;
            StepViewModel = new UpdateEmailViewModel(navigationMediator, this);
            _updateContext = updateContext;
        }

        public override void OnBack()
        {
            State.NavigateBack();
        }

        public override void OnSubmit()
        {
            if (StepViewModel.IsValid())
            {
                State.SubmitEmailAsync(StepViewModel, _updateContext);
            }
        }

        /// <summary>
        /// Replaces the context's CreateLink so that later submissions from this step carry the new
        /// link; because the method is internal, only code in this assembly can call it.
        /// </summary>
        internal void UpdateEmailContext(Business.Contract.Common.Process.ResourceLink link)
        {
            _updateContext.CreateLink = link;
        }
    }

}
