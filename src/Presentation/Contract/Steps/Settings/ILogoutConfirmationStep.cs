/*
 * Step contract with confirm and dismiss handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public interface ILogoutConfirmationStep : IStep
    {
        void Confirm();
        void Dismiss();
    }
}
