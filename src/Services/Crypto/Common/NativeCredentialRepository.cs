using System.Collections.Generic;
using System.Linq;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Storage.Contract;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using System;

namespace pribeRel.Services.Crypto.Common
{
    /// <summary>
    /// Implements a mechanism for storing and loading encoded credentials
    /// </summary>
    public class NativeCredentialRepository : INativeCryptographyRepository
    {
        /// <summary>
        /// Every entry is stored under a StorageKey name followed directly by the qualifier, with
        /// no separator.
        /// </summary>
        private readonly IStorage _secureStorage;

        /// <summary>
        /// Gets or sets the credential qualifiers that are being stored
        /// </summary>
        public IEnumerable<string> CredentialQualifiers
        {
            // The qualifier list is one comma-joined string, so qualifiers must not contain ','.
            // With no stored list the sequence is empty.
            get
            {
                if (_secureStorage.HasKey(StorageKey.CREDENTIAL_TYPES.ToString()))
                    foreach (var id in _secureStorage.GetValue(StorageKey.CREDENTIAL_TYPES.ToString()).Split(","))
                        yield return id.Trim(',');
            }
            // Overwrites the whole list, so the value must hold every qualifier to keep.
            set => _secureStorage.SetValue(StorageKey.CREDENTIAL_TYPES.ToString(), string.Join(",", value));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeCredentialRepository"/> class
        /// </summary>
        public NativeCredentialRepository(IStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// Clears all of the credentials
        /// </summary>
        public void Clear()
        {
            // Delete leaves the stored list unchanged, so enumerating it while deleting is
            // allowed.
            foreach (var item in CredentialQualifiers)
                Delete(item);
        }

        /// <summary>
        /// Gets an encoded credential by the qualifier
        /// </summary>
        public string GetEncodedCredential(string credentialQualifier)
        {
            // Unlike the other getters, a missing credential throws CRY000003 instead of returning
            // what storage gives.
            if (!_secureStorage.HasKey($"{StorageKey.CREDENTIAL}{credentialQualifier}"))
                throw new Contract.CryptoException(CryptoExceptionCode.CRY000003);
            return _secureStorage.GetValue($"{StorageKey.CREDENTIAL}{credentialQualifier}");
        }

        /// <summary>
        /// Gets a password by the credential qualifier
        /// </summary>
        public string GetPassword(string credentialQualifier) =>
           _secureStorage.GetValue($"{StorageKey.PASSWORD}{credentialQualifier}");

        /// <summary>
        /// Gets a credential id by the credential qualifier
        /// </summary>
        public string GetCredentialId(string credentialQualifier) =>
         _secureStorage.GetValue($"{StorageKey.CREDENTIAL_ID}{credentialQualifier}");

        /// <summary>
        /// Gets a private key by the credential qualifier
        /// </summary>
        public AsymmetricKeyParameter GetPrivateKey(string credentialQualifier)
        {
            // Absence returns null; InsertPublicCertificate relies on this to skip a qualifier
            // without a pending key.
            if (!_secureStorage.HasKey($"{StorageKey.PRIVATE_KEY}{credentialQualifier}"))
                return null;
            var keyInfo = _secureStorage.GetValue($"{StorageKey.PRIVATE_KEY}{credentialQualifier}");
            // Stored as base64 of the DER PrivateKeyInfo written by SetPrivateKey.
            var privateKeyBytes = Convert.FromBase64String(keyInfo);
            return PrivateKeyFactory.CreateKey(privateKeyBytes);
        }

        /// <summary>
        /// Sets an encoded credential by the credential qualifier
        /// </summary>
        public void SetEncodedCredential(string encodedCredential, string credentialQualifier) =>
            _secureStorage.SetValue($"{StorageKey.CREDENTIAL}{credentialQualifier}", encodedCredential);

        /// <summary>
        /// Sets a password by the credential qualifier
        /// </summary>
        public void SetPassword(string password, string credentialQualifier) =>
           _secureStorage.SetValue($"{StorageKey.PASSWORD}{credentialQualifier}", password);

        /// <summary>
        /// Sets a credential id by the credential qualifier
        /// </summary>
        public void SetCredentialId(string credentialId, string credentialQualifier) =>
           _secureStorage.SetValue($"{StorageKey.CREDENTIAL_ID}{credentialQualifier}", credentialId);

        /// <summary>
        /// Sets a private key by the credential qualifier
        /// </summary>
        public void SetPrivateKey(AsymmetricKeyParameter key, string credentialQualifier)
        {
            // Encodes the key as a DER PrivateKeyInfo, stored as base64.
            var privateKeyInfo = PrivateKeyInfoFactory.CreatePrivateKeyInfo(key);
            var keyInfo = privateKeyInfo.ToAsn1Object().GetDerEncoded();
            _secureStorage.SetValue(
                $"{StorageKey.PRIVATE_KEY}{credentialQualifier}",
                Convert.ToBase64String(keyInfo));
            // The getter is read in full by string.Join before the setter writes. Calling this
            // twice for one qualifier lists it twice.
            CredentialQualifiers = CredentialQualifiers.Append(credentialQualifier);
        }

        /// <summary>
        /// Deletes an encoded credential by the credential qualifier
        /// </summary>
        public void DeleteEncodedCredential(string credentialQualifier) =>
            _secureStorage.DeleteKey($"{StorageKey.CREDENTIAL}{credentialQualifier}");

        /// <summary>
        /// Deletes a password by the credential qualifier
        /// </summary>
        public void DeletePassword(string credentialQualifier) =>
            _secureStorage.DeleteKey($"{StorageKey.PASSWORD}{credentialQualifier}");

        /// <summary>
        /// Deletes a credential id by the credential qualifier
        /// </summary>
        public void DeleteCredentialId(string credentialQualifier) =>
            _secureStorage.DeleteKey($"{StorageKey.CREDENTIAL_ID}{credentialQualifier}");

        /// <summary>
        /// Deletes a private key by the credential qualifier
        /// </summary>
        public void DeletePrivateKey(string credentialQualifier) =>
            _secureStorage.DeleteKey($"{StorageKey.PRIVATE_KEY}{credentialQualifier}");

        /// <summary>
        /// Deletes a any info with the given credential qualifier
        /// </summary>
        public void Delete(string credentialQualifier)
        {
            // Removes all four entries for the qualifier; deleting a missing one is left to
            // IStorage.
            DeleteEncodedCredential(credentialQualifier);
            DeletePassword(credentialQualifier);
            DeletePrivateKey(credentialQualifier);
            DeleteCredentialId(credentialQualifier);
        }

        /// <summary>
        /// Presence of the key alone marks the transaction complete.
        /// </summary>
        public bool HasCompletedTransaction(string transactionId) =>
            _secureStorage.HasKey($"{StorageKey.TRANSACTION_COMPLETE}{transactionId}");

        /// <summary>
        /// The stored value is the transaction id itself.
        /// </summary>
        public void MarkCompletionTransaction(string transactionId) =>
            _secureStorage.SetValue($"{StorageKey.TRANSACTION_COMPLETE}{transactionId}", transactionId);
    }
}
