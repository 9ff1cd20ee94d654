/*
 * Runtime platforms; iOS is the zero-valued default.
 */
namespace pribeRel.Presentation.Contract
{
    public enum RuntimeType
    {
        iOS,
        Android
    }
}
