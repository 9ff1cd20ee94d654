/*
 * Step contract with a single next handler.
 */
namespace pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccess
{
    public interface IDocumentIdentitySuccessStep : IStep
    {
        void OnNext();
    }
}
