/*
 * Step contract with accept and reject handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.AuthRequest
{
    public interface IAuthRequestStep : IStep
    {
        void OnAccept();
        void OnReject();
    }
}
