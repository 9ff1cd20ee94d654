/*
 * Action subtype enum with a single Login member.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public enum LoginAction
    {
        Login,
    }
}
