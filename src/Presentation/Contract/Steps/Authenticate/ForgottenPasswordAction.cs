/*
 * Action subtypes for the forgotten-password step: continue or cancel.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public enum ForgottenPasswordAction
    {
        Continue,
        Cancel,
    }
}
