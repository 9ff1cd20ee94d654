/*
 * Exposes a synchronous key/value store built on four primitives that subclasses supply. Each
 * public method first checks the key (and, on write, the value) with EnsureThat, then calls one
 * primitive and blocks until its task finishes. Subclasses override only the primitives, plus
 * Clear, which otherwise does nothing.
 */
using EnsureThat;
using pribeRel.Services.Storage.Contract;
using System.Threading.Tasks;

namespace pribeRel.Services.Storage.Common
{
    public abstract class CommonBaseStorage : IStorage
    {
        protected abstract Task StoreValueAsync(string key, string val);
        protected abstract Task<string> RetrieveKeyAsync(string key);
        protected abstract Task<bool> CheckKeyAsync(string key);
        protected abstract void RemoveKey(string key);

        public virtual void DeleteKey(string key)
        {
            EnsureArg.IsNotNullOrWhiteSpace(key);
            RemoveKey(key);
        }
        public virtual string GetValue(string key)
        {
            EnsureArg.IsNotNullOrWhiteSpace(key);
            // Result blocks until the read finishes, and a failure arrives wrapped in an
            // AggregateException.
            return RetrieveKeyAsync(key).Result;
        }

        public virtual bool HasKey(string key)
        {
            EnsureArg.IsNotNullOrWhiteSpace(key);
            return CheckKeyAsync(key).Result;
        }

        public virtual void SetValue(string key, string val)
        {
            EnsureArg.IsNotNullOrWhiteSpace(key);
            EnsureArg.IsNotNull(val);
            StoreValueAsync(key, val).Wait();
        }

        public virtual void Clear()
        {
            
        }

        public virtual string GetValueAsync(string key)
        {
            EnsureArg.IsNotNullOrEmpty(key);
            return RetrieveKeyAsync(key).Result;
        }
    }
}
