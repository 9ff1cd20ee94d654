/*
 * Exposes a screen name and a component type string for a component.
 */
namespace pribeRel.Presentation.Contract
{
    public interface IAccessibleComponent
    {
        string ScreenName { get; }
        string ComponentType { get; }
    }
}
