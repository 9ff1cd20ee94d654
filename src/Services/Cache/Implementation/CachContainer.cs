/*
 * Pairs a cached value with the CachePolicy that judges it, and writes both to or rebuilds both
 * from a SerializationInfo under the names "policy" and "data".
 */
using System;
using System.Runtime.Serialization;
using pribeRel.Services.Cache.Contract;

namespace pribeRel.Services.Cache.Implementation
{
    [Serializable]
    public class CacheContainer<T>
    {
        public CachePolicy Policy { get; set; }
        public T Data { get; set; }

        public CacheContainer( T data, CachePolicy policy )
        {
            Data = data;
            Policy = policy;
        }

        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            info.AddValue( "policy", Policy, typeof( CachePolicy ) );
            info.AddValue( "data", Data, typeof( T ) );
        }

        /// <summary>
        /// Looks both values up by the names GetObjectData used, then hands them to the main
        /// constructor.
        /// </summary>
        public CacheContainer( SerializationInfo info, StreamingContext context ) :
            this( ( T )info.GetValue( "data", typeof( T ) ) , ( CachePolicy )info.GetValue( "policy", typeof( CachePolicy ) ) )
        {
        }
    }
}
