/*
 * Step contract with a single next handler.
 */
namespace pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd
{
    public interface IRecoverableDeadEndStep : IStep
    {
        void OnNext();
    }
}
