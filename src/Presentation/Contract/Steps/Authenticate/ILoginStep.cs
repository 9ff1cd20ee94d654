/*
 * Step contract with a single login handler.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public interface ILoginStep : IStep
    {
        void OnLogin();
    }
}
