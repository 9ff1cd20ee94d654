/*
 * Base step contract: a view model and a way to refresh it.
 */
namespace pribeRel.Presentation.Contract
{
    public interface IStep
    {
        IViewModel ViewModel { get; }
        void RefreshViewModel();
    }
}
