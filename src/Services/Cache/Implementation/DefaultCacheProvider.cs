/*
 * Stores cache entries in an IStorage as Base64 text of a DataContract-serialized CacheContainer,
 * each under "DefaultCache-" plus its key, and keeps a semicolon-terminated list of added keys
 * under "DefaultCacheKeys". Add writes the entry and then appends its key, Empty strips keys from
 * the list and deletes their entries, and EmptyAll deletes every listed entry. EmptyExpired
 * classifies each listed key through Get and passes the expired and invalid ones to Empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using pribeRel.Services.Cache.Contract;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Services.Cache.Implementation
{
    public class DefaultCacheProvider<T> : ICacheProvider<T>
    {
        private readonly IStorage _storage;
        private const string CachePrefix = "DefaultCache";
        private const string CacheKeyPrefix = "DefaultCacheKeys";

        public DefaultCacheProvider(IStorage fileStorage)
        {
            _storage = fileStorage;
        }

        public void Add( string key, T data, CachePolicy policy )
        {
            var cacheObject = new CacheContainer<T>( data, policy );
            // An existing entry is overwritten, yet AddKey still appends the key, so the list can
            // hold duplicates such as "a;a;".
            _storage.SetValue( CachePrefix + "-" + key, SerializeCache( cacheObject ) );
            AddKey( key );
        }

        public void Empty( params string[] keys )
        {
            foreach ( var key in keys )
            {
                // The list is re-read for every key so each removal builds on the one before it.
                var v = _storage.GetValue( CacheKeyPrefix );
                
                if ( v != null )
                {
                    // Split keeps the empty piece after the trailing separator, so "a;b;" with key
                    // "a" becomes ["b", ""] and rejoins as "b;"; RemoveAll drops every duplicate
                    // of the key.
                    var remainingKeys = new List<string>( v.Split( ';' ) );
                    remainingKeys.RemoveAll( k => k == key );
                    _storage.SetValue( CacheKeyPrefix, string.Join( ";", remainingKeys.ToArray() ) );
                }
                _storage.DeleteKey( CachePrefix + "-" + key );
            }
        }

        public void EmptyAll()
        {
            var v = _storage.GetValue( CacheKeyPrefix );

            if( v != null)
            {
                // The key list is not rewritten here, so it still names the deleted entries
                // afterwards.
                foreach ( var key in v.Split( ';' )){
                    _storage.DeleteKey( CachePrefix + "-" + key );
                }
            }
        }

        public void EmptyExpired()
        {
            var cacheItems = _storage.GetValue( CacheKeyPrefix );
            var expiredKeys = new List<string>();
            
            if(cacheItems != null)
            {
                foreach ( var keyValue in cacheItems.Split(';'))
                {
                    var cacheResult = Get( keyValue );

                    if ( cacheResult.State == CacheState.Expired || cacheResult.State == CacheState.Invalid )
                    {
                        expiredKeys.Add( keyValue );
                    }
                }
                Empty( expiredKeys.ToArray() );
            }
        }

        public bool Exists( string key )
        {
            return _storage.HasKey( CachePrefix + "-" + key );
        }

        public CacheResult<T> Get( string key )
        {
            var result = _storage.GetValue( CachePrefix + "-" + key );

            if ( result == null )
            {
                return new CacheResult<T>();
            }

            CacheContainer<T> cacheResult = DeserialiseCache( result );

            // Invalid is checked before Expired, so an entry that is both reports Invalid.
            if ( cacheResult.Policy.IsInvalid )
            {
                return new CacheResult<T>( cacheResult.Data, CacheState.Invalid );
            }

            if ( cacheResult.Policy.IsExpired )
            {
                return new CacheResult<T>( cacheResult.Data, CacheState.Expired );
            }

            return new CacheResult<T>( cacheResult.Data, CacheState.Current );
        }

        public string SerializeCache(CacheContainer<T> obj)
        {
            using ( var ms = new MemoryStream() )
            {
                var serializer = new DataContractSerializer( typeof( CacheContainer<T> ) );
                serializer.WriteObject(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);
                // Base64 turns the serializer's bytes into text that the string-valued storage can
                // hold.
                return Convert.ToBase64String( ms.ToArray() );
            }
        }

        private CacheContainer<T> DeserialiseCache(string cachedValue)
        {
            using ( var ms = new MemoryStream( Convert.FromBase64String( cachedValue ) ) )
            {
                ms.Seek( 0, SeekOrigin.Begin );
                var serializer = new DataContractSerializer( typeof( CacheContainer<T> ) );
                return ( CacheContainer<T> ) serializer.ReadObject(ms);
            }
        }

        private void AddKey(string key)
        {
            // On first use the list is absent, so the key starts a new list; each key is followed
            // by ';', e.g. "a;" then "a;b;".
            var keyValues   = _storage.GetValue( CacheKeyPrefix ) ?? string.Empty;
            keyValues       = keyValues + key + ";";

            _storage.SetValue( CacheKeyPrefix, keyValues );
        }
    }
}
