/*
 * Base control contract: a locator identifier plus settable visibility and enabled flags.
 */
namespace pribeRel.Presentation.Contract.Controls
{
    public interface IControl
    {
        string LocatorIdentifier { get; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
    }
}
