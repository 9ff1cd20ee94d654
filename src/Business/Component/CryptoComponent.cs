/*
 * Manages the device keystore credential through ICryptoService and secure storage. The credential
 * qualifier and password are created lazily on first use and then persisted, so later calls reuse
 * the same keystore entry. The normal order is: CreateRequest builds the certificate request, then
 * InsertPublicCertificate stores the issued certificate and its credential id, and then
 * GetCredential and HasCredentialExpired serve login. Clear removes the keystore entry and all
 * three stored keys. GenerateRandomString supplies the password using rejection sampling.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Session;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Crypto.Contract.Model;
using pribeRel.Services.Date;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Storage.Contract;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace pribeRel.Business.Component
{
    public class CryptoComponent : ICryptoComponent
    {
        private readonly ICryptoService _cryptoService;
        private readonly IStorage _secureStorage;
        private readonly ILogger _logger;
        private readonly IMapper _mapper;
        private readonly IDateTimeExpiryValidator _certificateExpiryValidator;

        public CryptoComponent(ILogger logger, ICryptoService cryptoService, IStorage secureStorage, IMapper mapper, IDateTimeExpiryValidator dateTimeExpiryValidator)
        {
            _logger = logger;
            _mapper = mapper;
            _cryptoService = cryptoService;
            _secureStorage = secureStorage;
            _certificateExpiryValidator = dateTimeExpiryValidator;
        }

        /// <summary>
        /// Uses rejection sampling to avoid bias. fullSetLength is the largest multiple of the set
        /// size that fits in 256. For a 62-character set, floor(256/62)=4, so fullSetLength is
        /// 4*62=248. Bytes 248–255 are discarded, which leaves each character exactly four byte
        /// values. A length of 0 yields an empty string, which is then validated.
        /// </summary>
        public string GenerateRandomString(RandomStringSpecification specification)
        {
            var randomString = new char[specification.Length];

            int index = 0;
            var fullSetLength = (int)(Math.Floor(256d / specification.CharacterSet.Length) * specification.CharacterSet.Length);
            using (RandomNumberGenerator rng = new RNGCryptoServiceProvider())
            {
                while (index < specification.Length)
                {
                    var randomNumber = new byte[1];
                    rng.GetBytes(randomNumber);
                    int x = randomNumber[0];
                    if (x < fullSetLength)
                    {
                        // x is below fullSetLength here, so the modulo maps values evenly onto the
                        // character set.
                        x %= specification.CharacterSet.Length;
                        randomString[index++] = specification.CharacterSet[x];
                    }
                }

                var random = new string(randomString);
                var valid = specification.IsValid(random);

                _logger.Debug($"Is generated random valid: {valid}", false, "GenerateRandomString");
                // If the specification rejects the string, a completely new one is generated by
                // recursion, each time with a fresh generator.
                return valid ? random : GenerateRandomString(specification);
            }
        }

        public void Clear()
        {
            // The qualifier is read first. If none is stored, GetCredentialQualifier creates and
            // saves one, and the DeleteKey call just below removes it again.
            _cryptoService.Delete(new DeleteRequest(GetCredentialQualifier()));
            _secureStorage.DeleteKey(StorageKey.CredentialId.ToString());
            _secureStorage.DeleteKey(StorageKey.CredentialQualifier.ToString());
            _secureStorage.DeleteKey(StorageKey.CredentialPassword.ToString());
        }

        public CryptoCreateResultModel CreateRequest(string credentialQualifier)
        {
            // GetPassword creates and stores the keystore password if this is the first request.
            var request = new CreateRequest(credentialQualifier, GetPassword(), "poi", "id", "identity.example", "U");                
            var result = _cryptoService.CreateRequest(request);
            return _mapper.Map<CryptoCreateResultModel>(result);
        }

        public void InsertPublicCertificate(string credentialId, string p7cbase64, string credentialQualifier)
        {
            // The credential id is stored before the certificate is inserted. Later login paths
            // read it back from this key.
            _secureStorage.SetValue(StorageKey.CredentialId.ToString(), credentialId);
            // The hash is the Base64 of SHA-1 over the UTF-8 bytes of the p7c string.
            var request = new InsertPublicCertificateRequest(credentialQualifier, credentialId, Hash(p7cbase64), p7cbase64, "poi");
            _cryptoService.InsertPublicCertificate(request);
        }

        private string Hash(string input)
        {
            var crypt = new SHA1Managed();
            var hash = crypt.ComputeHash(Encoding.UTF8.GetBytes(input));

            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Creates a GUID qualifier once and persists it, so later calls address the same keystore
        /// entry.
        /// </summary>
        private string GetCredentialQualifier()
        {
            if (_secureStorage.HasKey(StorageKey.CredentialQualifier.ToString()))
            {
                return _secureStorage.GetValue(StorageKey.CredentialQualifier.ToString());
            }

            var newQualifier = Guid.NewGuid().ToString();
            _secureStorage.SetValue(StorageKey.CredentialQualifier.ToString(), newQualifier);
            return newQualifier;
        }

        private string GetPassword()
        {
            string password;
            // Locking makes the check-and-create atomic for this instance, so two concurrent
            // callers cannot generate and store different passwords.
            lock (this)
            {
                if (_secureStorage.HasKey(StorageKey.CredentialPassword.ToString()))
                {
                    password = _secureStorage.GetValue(StorageKey.CredentialPassword.ToString());
                }
                else
                {
                    password = GenerateRandomString(new PasswordRandomStringSpecification());
                    _secureStorage.SetValue(StorageKey.CredentialPassword.ToString(), password);
                }
            }
            return password;
        }

        public ICredential GetCredential(string credentialQualifier = null)
        {
            string password = GetPassword();
            // A null qualifier falls back to the stored one, or to a newly created one.
            var result = _cryptoService.GetCredential(new GetCredentialRequest(password, credentialQualifier ?? GetCredentialQualifier(), "identity.example"));
            return new KeystoreCredential(result.Certificate, result.CredentialId);
        }

        public void DeleteCredential(string credentialQualifier)
        {
            _cryptoService.Delete(new DeleteRequest(credentialQualifier));
        }

        public string GetCredentialId()
        {
            return _secureStorage.GetValue(StorageKey.CredentialId.ToString());
        }

        public bool HasCredentialExpired(ICredential credential)
        {
            // The credential must be a KeystoreCredential, otherwise the cast throws. The
            // certificate's NotAfter in UTC is compared with server time, and the decision is left
            // to the injected validator.
            var certificate = ((KeystoreCredential)credential).Certificate;
            var valid = certificate.NotAfter.ToUniversalTime();
            var now = ServerDateTime.UtcNow;

            var result = _certificateExpiryValidator.HasExpired(valid, now);
            return result;
        }
    }
}
