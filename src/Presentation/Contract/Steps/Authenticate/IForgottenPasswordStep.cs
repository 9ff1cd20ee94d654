/*
 * Step contract with continue and back handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public interface IForgottenPasswordStep : IStep
    {
        void OnContinue();
        void OnBack();
    }
}
