/*
 * Names an alert step of the email change; adds no members to IStep.
 */
namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public interface IUpdateEmailAlertStep : IStep
    {
    }
}
