/*
 * Step contract with next and not-now handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.SecureYourAccount
{
    public interface ISecureYourAccountStep : IStep
    {
        void OnNext();
        void OnNotNow();
    }
}
