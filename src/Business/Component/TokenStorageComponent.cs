/*
 * Stores tokens by type in one of two storages. The credential token goes to secure storage under
 * the account-credential key, and every other type goes to memory storage under its enum name.
 * Set, Get and Remove all pick the storage and key through the same two helpers, so a token is
 * always read and removed where it was written.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Keeps the tokens the app holds. The credential token lasts as long as the credential, so it is kept
    /// in secure storage (as the account credential); the others last a session and are kept in memory.
    /// </summary>
    public class TokenStorageComponent : ITokenStorageComponent
    {
        private readonly IStorage _secureStorage;
        private readonly IStorage _memoryStorage;

        public TokenStorageComponent(IStorage secureStorage, IStorage memoryStorage)
        {
            _secureStorage = secureStorage;
            _memoryStorage = memoryStorage;
        }

        public void Set(BusinessTokenType tokenType, string value)
        {
            GetStorage(tokenType).SetValue(GetKey(tokenType), value);
        }

        public string Get(BusinessTokenType tokenType)
        {
            var storage = GetStorage(tokenType);
            // A token that was never set returns null, not an error.
            return storage.HasKey(GetKey(tokenType)) ? storage.GetValue(GetKey(tokenType)) : null;
        }

        public void Clear()
        {
            // All values of the enum are removed, the credential token in secure storage included,
            // not only the in-memory ones.
            foreach (BusinessTokenType tokenType in Enum.GetValues(typeof(BusinessTokenType)))
            {
                Remove(tokenType);
            }
        }

        public void Remove(BusinessTokenType tokenType)
        {
            var storage = GetStorage(tokenType);
            // Checking first makes removing a token that is not there a no-op.
            if (storage.HasKey(GetKey(tokenType)))
            {
                storage.DeleteKey(GetKey(tokenType));
            }
        }

        public string GetTokenClaim(string token, string claimType)
        {
            var handler = new JwtSecurityTokenHandler();
            // A string that is not a readable JWT gives null instead of throwing.
            if (!handler.CanReadToken(token))
            {
                return null;
            }

            // The token is only decoded. The first claim of the type is returned, or null when
            // there is none.
            return handler.ReadJwtToken(token).Claims.FirstOrDefault(claim => claim.Type == claimType)?.Value;
        }

        private IStorage GetStorage(BusinessTokenType tokenType)
            => tokenType == BusinessTokenType.CredentialToken ? _secureStorage : _memoryStorage;

        private static string GetKey(BusinessTokenType tokenType)
            => tokenType == BusinessTokenType.CredentialToken ? StorageKey.AccountCredential.ToString() : tokenType.ToString();
    }
}
