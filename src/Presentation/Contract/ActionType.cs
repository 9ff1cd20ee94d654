/*
 * Kinds of action that an IAction reports through its Type property.
 */
namespace pribeRel.Presentation.Contract
{
    public enum ActionType
    {
        Clone,
        Next,
        Cancel,
        Previous,
        Browse,
    }
}
