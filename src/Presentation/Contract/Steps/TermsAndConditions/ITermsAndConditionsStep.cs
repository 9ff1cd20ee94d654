/*
 * Step contract with accept and reject handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.TermsAndConditions
{
    public interface ITermsAndConditionsStep : IStep
    {
        void OnAccept();
        void OnReject();
    }
}
