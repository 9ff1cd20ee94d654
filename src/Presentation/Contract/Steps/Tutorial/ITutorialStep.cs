/*
 * Step contract with done, back and need-help handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.Tutorial
{
    public interface ITutorialStep : IStep
    {
        void OnDoneClicked();
        void OnBack();
        void OnNeedHelp();
    }
}
