/*
 * Lists the states a cache lookup result can report.
 */
namespace pribeRel.Services.Cache.Contract
{
    public enum CacheState
    {
        Invalid, Expired, Missing, Current
    }
}
