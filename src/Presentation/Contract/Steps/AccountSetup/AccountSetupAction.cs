/*
 * Action subtypes for account setup: register, recover and help.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountSetup
{
    public enum AccountSetupAction
    {
        Register,
        Recover,
        Help
    }
}
