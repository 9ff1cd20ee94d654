/*
 * Alert kinds; Information is the zero-valued default.
 */
namespace pribeRel.Presentation.Contract.Steps
{
    public enum AlertType
    {
        Information,
        Warning,
    }
}
