/*
 * Step contract with register, recover and existing-account handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountSetup
{
    public interface IAccountSetupStep : IStep
    {
        void OnRegisterClicked();
        void OnRecoverClicked();
        void OnExistingAccountClicked();
    }
}
