/*
 * Alert for an implicit bind error whose action resets the application through the given state's
 * ResetApplication.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps.Alerts
{
    public class ImplicitBindResetStep : AlertStep
    {
        public ImplicitBindResetStep(
            BaseState state,
            INavigationMediator navigationMediator,
            string errorCode,
            string title,
            string description
        )
        {
            // No reference to the state is kept; only its ResetApplication method goes to the view
            // model, with null for the second callback.
            StepViewModel = new ImplicitBindResetViewModel(
                navigationMediator,
                state.ResetApplication,
                null,
                errorCode,
                title,
                description
            );
        }
    }
}
