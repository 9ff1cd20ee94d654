/*
 * Step contract with confirm-reset and dismiss handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public interface IResetConfirmationStep : IStep
    {
        void OnConfirmReset();
        void OnDismissAsync();
    }
}
