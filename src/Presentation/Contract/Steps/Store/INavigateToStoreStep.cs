/*
 * Marker for store-navigation steps that adds no members to IStep.
 */
namespace pribeRel.Presentation.Contract.Steps.Store
{
    public interface INavigateToStoreStep : IStep
    {
    }
}
