/*
 * Alert used when a new email already exists. The caller supplies the yes and no actions and the
 * message, so the outcome is decided wherever the step is created.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.ChangeEmail.Alerts;
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Steps.UpdateEmail
{
     public class NewEmailExistAlertStep : AlertStep
    {
        public NewEmailExistAlertStep (Action affirmative, Action negative, Contract.INavigationMediator navigationMediator, PageMessage message)
        {
            StepViewModel = new NewEmailExistAlertViewModel(navigationMediator, affirmative, negative, message);
        }

    }
}
