/*
 * Step contract with back and next handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.ChangePassword
{
    public interface IChangePasswordStep : IStep
    {
        void OnBack();
        void OnNext();
    }
}
