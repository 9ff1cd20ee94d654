/*
 * Step contract with a single login handler.
 */
namespace pribeRel.Presentation.Contract.Steps.Logout
{
    public interface ILogoutStep : IStep
    {
        void OnLogin();
    }
}
