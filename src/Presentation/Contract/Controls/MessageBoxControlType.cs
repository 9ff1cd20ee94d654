/*
 * Message box kinds; None is the zero-valued default.
 */
namespace pribeRel.Presentation.Contract.Controls
{
    public enum MessageBoxControlType
    {
        None,
        IpLevel,
    }
}
