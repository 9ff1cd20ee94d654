/*
 * Defines a serializable cache policy built around one Expiry time, and IsExpired and IsInvalid
 * both report true once ServerDateTime.UtcNow passes it. Constructors set Expiry sixty minutes
 * ahead, a given number of milliseconds ahead, or to an explicit time. Serialization saves only
 * Expiry and restores it through the DateTime constructor.
 */
using System;
using System.Runtime.Serialization;
using pribeRel.Services.Date;

namespace pribeRel.Services.Cache.Contract
{
    [Serializable]
    public class CachePolicy : ICachePolicy, ISerializable
    {
        public DateTime Expiry { get; set; }

        public virtual bool IsExpired
        {
            get { return ServerDateTime.UtcNow > Expiry; }
        }

        public virtual bool IsInvalid
        {
            get { return ServerDateTime.UtcNow > Expiry; }
        }

        public CachePolicy()
        {
            Expiry = ServerDateTime.UtcNow.AddMinutes(60);
        }

        public CachePolicy(long milliseconds)
        {
            Expiry = ServerDateTime.UtcNow.AddMilliseconds(milliseconds);
        }

        public CachePolicy(DateTime expiry)
        {
            Expiry = expiry;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("expiry", Expiry, typeof(DateTime));
        }

        public CachePolicy(SerializationInfo info, StreamingContext context)
            : this((DateTime)info.GetValue("expiry", typeof(DateTime)))
        {
        }
    }
}
