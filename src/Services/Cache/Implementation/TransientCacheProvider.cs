/*
 * Keeps cache entries in an in-memory dictionary keyed by the caller's key, each value a
 * CacheContainer holding data and policy. Add replaces any existing entry, Empty removes the given
 * keys, and EmptyExpired classifies entries through Get before removing the expired and invalid
 * ones.
 */
using System.Collections.Generic;
using pribeRel.Services.Cache.Contract;

namespace pribeRel.Services.Cache.Implementation
{
    /// <summary>
    /// Transient caching provider that keeps its entries in memory.
    /// </summary>
    /// <typeparam name="T">The type of the cache being managed.</typeparam>
    public class TransientCacheProvider<T> : ICacheProvider<T>
    {
        /// <summary>
        /// Not readonly because EmptyAll swaps in a fresh dictionary.
        /// </summary>
        private Dictionary<string, CacheContainer<T>> _memoryCache;

        public TransientCacheProvider()
        {
            _memoryCache = new Dictionary<string, CacheContainer<T>>();
        }

        public void Add( string key, T data, CachePolicy policy )
        {
            var cacheContainer = new CacheContainer<T>( data, policy );

            // Dictionary.Add throws on a duplicate key, so the old entry is removed first and the
            // last Add wins.
            if ( _memoryCache.ContainsKey( key ) )
            {
                _memoryCache.Remove( key );
            }

            _memoryCache.Add( key, cacheContainer );
        }

        public void Empty( params string[] keys )
        {
            foreach ( var key in keys )
            {
                // Remove on a key that is absent just returns false, so unknown keys are ignored.
                _memoryCache.Remove( key );
            }
        }

        public void EmptyAll()
        {
            _memoryCache = new Dictionary<string, CacheContainer<T>>();
        }

        public void EmptyExpired()
        {
            // This is the same dictionary, not a copy, so keys are collected and removed only
            // after the loop; removing during enumeration would throw.
            var cacheItems  = _memoryCache;
            var expiredKeys = new List<string>();

            foreach ( var keyValue in cacheItems )
            {
                var cacheResult = Get( keyValue.Key.ToString() );

                if ( cacheResult.State == CacheState.Expired || cacheResult.State == CacheState.Invalid )
                {
                    expiredKeys.Add( keyValue.Key );
                }
            }

            Empty( expiredKeys.ToArray() );
        }

        public bool Exists( string key )
        {
            return _memoryCache.ContainsKey( key );
        }

        public CacheResult<T> Get( string key )
        {
            // check key containment
            if ( !_memoryCache.ContainsKey( key ) )
               {
               return new CacheResult<T>();
               }
            
            var result  = _memoryCache[key];

            // Invalid takes precedence over Expired when the policy reports both.
            if ( result.Policy.IsInvalid )
            {
                return new CacheResult<T>( result.Data, CacheState.Invalid );
            }

            if ( result.Policy.IsExpired )
            {
                return new CacheResult<T>( result.Data, CacheState.Expired );
            }

            return new CacheResult<T>( result.Data, CacheState.Current );
        }
    }
}
