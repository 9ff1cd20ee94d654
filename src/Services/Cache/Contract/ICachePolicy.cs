/*
 * Exposes whether a cached entry has expired or become invalid.
 */
namespace pribeRel.Services.Cache.Contract
{
    public interface ICachePolicy
    {
        bool IsExpired { get; }

        bool IsInvalid { get; }
    }
}
