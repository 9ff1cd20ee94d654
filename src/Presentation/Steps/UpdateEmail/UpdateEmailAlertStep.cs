/*
 * Single-action email update alert. The caller supplies the message and the affirmative action,
 * and this step only wraps them in an UpdateEmailAlertViewModel.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.ChangeEmail.Alerts;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Steps.UpdateEmail
{
    public class UpdateEmailAlertStep : AlertStep, IUpdateEmailAlertStep
    {
        public UpdateEmailAlertStep(Action affirmative, Contract.INavigationMediator navigationMediator, PageMessage message)
        {
            StepViewModel = new UpdateEmailAlertViewModel(navigationMediator, affirmative, message);
        }
    }
}
