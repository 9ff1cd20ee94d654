/*
 * Carries a cached value with its cache state; the parameterless constructor yields a Missing
 * result whose Data is the default value.
 */
namespace pribeRel.Services.Cache.Contract
{

    public class CacheResult<T>
    {
        public CacheState State { get; }

        public T Data { get; }

        public CacheResult(T data, CacheState state)
        {
            Data = data;
            State = state;
        }

        public CacheResult()
        {
            State = CacheState.Missing;
        }

    }
}
