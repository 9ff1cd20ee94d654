/*
 * Describes a typed cache store keyed by string, with per-entry policies and bulk or expired-only
 * removal.
 */
namespace pribeRel.Services.Cache.Contract
{
    public interface ICacheProvider<T>
    {
        void Add(string key, T data, CachePolicy policy);
        void Empty(params string[] key);
        void EmptyAll();
        void EmptyExpired();
        bool Exists(string key);
        CacheResult<T> Get(string key);
    }
}
