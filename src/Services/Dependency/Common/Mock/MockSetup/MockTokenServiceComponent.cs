namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using pribeRel.Business.Component;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Session;
    using pribeRel.Services.Http.Contract;
    using pribeRel.Services.Storage.Contract;

    /// <summary>
    /// Makes the tokens as the real component does. No server has issued a credential to the mock device, so the
    /// tokens are made with the test case's credential (the PKCS#12 that <see cref="MockLocalCredentialComponent"/>
    /// puts in secure storage) while there is one, and with the keystore's otherwise.
    /// </summary>
    public class MockTokenServiceComponent : TokenServiceComponent
    {
        private readonly IStorage _secureStorage;

        public MockTokenServiceComponent(
            ITokenStorageComponent tokenStorageComponent,
            IOpenIdComponent openIdComponent,
            ICryptoComponent cryptoComponent,
            IHttpConfig httpConfig,
            IStorage secureStorage
        ) : base(tokenStorageComponent, openIdComponent, cryptoComponent, httpConfig)
        {
            _secureStorage = secureStorage;
        }

        protected override KeystoreCredential GetCredential()
        {
            // The qualifier comes from AccountQualifier, which the second Setup overload of
            // MockLocalCredentialComponent writes.
            var qualifier = _secureStorage.GetValue(StorageKey.AccountQualifier.ToString());
            var p12 = _secureStorage.GetValue($"{StorageKey.KeystoreCredential}{qualifier}");
            // With no test-case PKCS#12 stored, the real keystore credential is used.
            if (string.IsNullOrWhiteSpace(p12))
            {
                return base.GetCredential();
            }

            // The stored value must be Base64, or FromBase64String throws FormatException. The
            // stored password must open it, or X509Certificate2 throws CryptographicException.
            var certificate = new X509Certificate2(Convert.FromBase64String(p12), _secureStorage.GetValue($"{StorageKey.KeystorePassword}{qualifier}"));
            return new KeystoreCredential(certificate, _secureStorage.GetValue($"{StorageKey.CredentialId}{qualifier}"));
        }
    }
}
