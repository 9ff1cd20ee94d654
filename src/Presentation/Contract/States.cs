/*
 * State codes; ACT is the zero-valued default.
 */
namespace pribeRel.Presentation.Contract
{
    public enum StatesEnum
    {
        ACT,
        NSW,
        VIC,
        WA,
        NT,
        QLD,
        TAS,
        SA,
    }
}
