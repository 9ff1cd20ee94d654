/*
 * Backs the base storage primitives with Xamarin.Essentials SecureStorage. Any exception from a
 * write, read or remove is caught and rethrown wrapped in the matching write-failed, read-failed
 * or key-not-found exception. Key presence is worked out from a read rather than from a separate
 * lookup.
 */
using pribeRel.Services.Storage.Contract;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace pribeRel.Services.Storage.Common
{
    public class CommonSecureStorage : CommonBaseStorage, ISecureStorage
    {
        protected override async Task StoreValueAsync(string key, string val)
        {
            try
            {
                await SecureStorage.SetAsync(key, val);
            }
            catch (Exception e)
            {
                throw new StorageWriteFailedException(e);
            }
        }

        protected override async Task<string> RetrieveKeyAsync(string key)
        {
            try
            {
                return await SecureStorage.GetAsync(key);
            }
            catch (Exception e)
            {
                throw new StorageReadFailedException(e);
            }
        }
       
        /// <summary>
        /// A key counts as present only when its stored value is not null, so a key that reads back
        /// as null yields false.
        /// </summary>
        protected override async Task<bool> CheckKeyAsync(string key) => await RetrieveKeyAsync(key) != null;

        protected override void RemoveKey(string key)
        {
            try
            {
                SecureStorage.Remove(key);
            }
            catch (Exception e)
            {
                throw new StorageKeyNotFoundException(e);
            }
        }

        public override void Clear()
        {
            SecureStorage.RemoveAll();
        }
    }
}
