/*
 * Task reasons; Linking is the zero default.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum TaskReason
    {
        Linking,
        MatchNotMade
    }
}
